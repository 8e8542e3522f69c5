// Stand-in for the third-party editors library's EditorIntegerInput (missing from the first
// commit): the integer input primitive (base of IntegerInput and the Numeric*Input date parts).
// Typed digits build the value; values outside MinValue..MaxValue are shown while typing and
// clamped when the focus goes.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Input;

namespace DevComponents.WpfEditors.Primitives
{
    /// <summary>
    /// Editor primitive for entering an integer.
    /// </summary>
    public class EditorIntegerInput : EditorNumericInput
    {
        private bool m_InternalValueAssignment;
        private int? m_ValueAtFocus;

        #region Properties
        /// <summary>
        /// Identifies the MinValue dependency property.
        /// </summary>
        public static readonly DependencyProperty MinValueProperty = DependencyProperty.Register("MinValue", typeof(int), typeof(EditorIntegerInput),
            new FrameworkPropertyMetadata(int.MinValue, OnRangeChanged));
        /// <summary>
        /// Gets or sets the minimum value.
        /// </summary>
        public int MinValue
        {
            get { return (int)GetValue(MinValueProperty); }
            set { SetValue(MinValueProperty, value); }
        }

        /// <summary>
        /// Identifies the MaxValue dependency property.
        /// </summary>
        public static readonly DependencyProperty MaxValueProperty = DependencyProperty.Register("MaxValue", typeof(int), typeof(EditorIntegerInput),
            new FrameworkPropertyMetadata(int.MaxValue, OnRangeChanged));
        /// <summary>
        /// Gets or sets the maximum value.
        /// </summary>
        public int MaxValue
        {
            get { return (int)GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }

        private static void OnRangeChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            EditorIntegerInput input = (EditorIntegerInput)o;
            input.AllowsNegativeValue = input.MinValue < 0;
            input.CoerceValue(ValueProperty);
        }

        /// <summary>
        /// Identifies the Value dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(int?), typeof(EditorIntegerInput),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsRender,
                OnValueChanged, OnCoerceValue));
        /// <summary>
        /// Gets or sets the value; null when the editor is empty.
        /// </summary>
        public int? Value
        {
            get { return (int?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        private static object OnCoerceValue(DependencyObject o, object value)
        {
            EditorIntegerInput input = (EditorIntegerInput)o;
            int? v = (int?)value;
            if (!v.HasValue)
                return input.AllowEmptyState ? v : input.Clamp(0);
            return input.Clamp(v.Value);
        }

        private static void OnValueChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            EditorIntegerInput input = (EditorIntegerInput)o;
            if (!input.m_InternalValueAssignment)
            {
                input.IsEmpty = e.NewValue == null;
                input.ResetInputStack();
            }
            input.OnValueChanged();
        }
        #endregion

        private int Clamp(int v)
        {
            return Math.Max(MinValue, Math.Min(MaxValue, v));
        }

        private void SetValueInternal(int? v)
        {
            m_InternalValueAssignment = true;
            try
            {
                Value = v;
            }
            finally
            {
                m_InternalValueAssignment = false;
            }
        }

        private int MaxDigits
        {
            get { return Math.Max(Math.Abs((long)MinValue).ToString().Length, Math.Abs((long)MaxValue).ToString().Length); }
        }

        private bool TryParse(string s, out int value)
        {
            return int.TryParse(s, NumberStyles.AllowLeadingSign, EditorsSettings.GetActiveCulture(), out value);
        }

        #region Input stack
        /// <summary>
        /// Accepts stacks of at most the range's digit count whose value does not pass the range on
        /// its far side (a too small value may still grow into range).
        /// </summary>
        protected override bool ValidateNewInputStack(string s)
        {
            if (s.Length == 0)
                return base.ValidateNewInputStack(s);
            if (s == "-")
                return AllowsNegativeValue;
            int v;
            if (!TryParse(s, out v) || s.TrimStart('-').Length > MaxDigits)
                return false;
            if (v > MaxValue && MaxValue >= 0 || v < MinValue && MinValue < 0)
                return false;
            return true;
        }

        /// <summary>
        /// Sets the value from the input stack.
        /// </summary>
        protected override void OnInputStackChanged()
        {
            int v;
            if (TryParse(InputStack, out v))
            {
                IsEmpty = false;
                if (v >= MinValue && v <= MaxValue)
                    SetValueInternal(v);
            }
            else if (InputStack.Length == 0)
            {
                IsEmpty = AllowEmptyState;
                SetValueInternal(AllowEmptyState ? (int?)null : Clamp(0));
            }
            base.OnInputStackChanged();
        }

        /// <summary>
        /// Ends the input once no further digit would be valid.
        /// </summary>
        protected override void OnInputKeyAccepted()
        {
            if (InputStack != "-" && !ValidateNewInputStack(InputStack + "0"))
                TextInputComplete(true);
            base.OnInputKeyAccepted();
        }

        /// <summary>
        /// Clamps a typed value that is out of range.
        /// </summary>
        protected override void OnInputLostFocus()
        {
            int v;
            if (TryParse(InputStack, out v) && (v < MinValue || v > MaxValue))
                SetValueInternal(Clamp(v));
            base.OnInputLostFocus();
        }

        /// <summary>
        /// Remembers the value the input started from, for UndoInput.
        /// </summary>
        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            m_ValueAtFocus = Value;
            base.OnGotKeyboardFocus(e);
        }

        /// <summary>
        /// Drops the typed characters and restores the value the editor had when it got the focus.
        /// </summary>
        public override void UndoInput()
        {
            base.UndoInput();
            Value = m_ValueAtFocus;
        }

        /// <summary>
        /// Re-applies the empty state rule to the value.
        /// </summary>
        protected override void OnAllowEmptyStateChanged(bool oldValue, bool newValue)
        {
            CoerceValue(ValueProperty);
            base.OnAllowEmptyStateChanged(oldValue, newValue);
        }
        #endregion

        #region Value operations
        /// <summary>
        /// Returns the value drawn.
        /// </summary>
        protected virtual int? GetRenderValue()
        {
            return Value;
        }

        /// <summary>
        /// Returns the value measured for the editor's size.
        /// </summary>
        protected virtual int? GetMeasureValue()
        {
            return Value;
        }

        private string Format(int? v)
        {
            return v.HasValue ? v.Value.ToString(EditorsSettings.GetActiveCulture()) : "";
        }

        /// <summary>
        /// Returns the value as text.
        /// </summary>
        protected override string GetInputStringValue()
        {
            return Format(Value);
        }

        /// <summary>
        /// Returns the text measured: the typed characters or the measure value.
        /// </summary>
        protected override string GetMeasureString()
        {
            if (IsKeyboardFocused && InputStack.Length > 0)
                return InputStack;
            if ((IsEmpty || !Value.HasValue) && AllowEmptyState)
                return "";
            return Format(GetMeasureValue());
        }

        /// <summary>
        /// Returns the text drawn: the typed characters or the render value.
        /// </summary>
        protected override string GetRenderString()
        {
            if (IsKeyboardFocused && InputStack.Length > 0)
                return InputStack;
            if ((IsEmpty || !Value.HasValue) && AllowEmptyState)
                return "";
            return Format(GetRenderValue());
        }

        /// <summary>
        /// Sets the empty state, or the value nearest 0 when the editor cannot be empty.
        /// </summary>
        protected override void ResetValue()
        {
            Value = AllowEmptyState ? (int?)null : Clamp(0);
        }

        /// <summary>
        /// Negates the value when the negated value is in range.
        /// </summary>
        protected override bool NegateValue()
        {
            int? v = Value;
            if (IsEmpty || !v.HasValue || v.Value == 0 || v.Value == int.MinValue || -v.Value < MinValue || -v.Value > MaxValue)
                return false;
            Value = -v.Value;
            return true;
        }

        /// <summary>
        /// Adds one to the value, up to MaxValue.
        /// </summary>
        public override void IncreaseValue()
        {
            int? v = Value;
            if (!v.HasValue || IsEmpty)
                Value = Clamp(0);
            else if (v.Value < MaxValue)
                Value = v.Value + 1;
            base.IncreaseValue();
        }

        /// <summary>
        /// Subtracts one from the value, down to MinValue.
        /// </summary>
        public override void DecreaseValue()
        {
            int? v = Value;
            if (!v.HasValue || IsEmpty)
                Value = Clamp(0);
            else if (v.Value > MinValue)
                Value = v.Value - 1;
            base.DecreaseValue();
        }
        #endregion
    }
}
