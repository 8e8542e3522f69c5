using System;
using System.Windows.Input;
using System.ComponentModel;
#if FRAMEWORK30
using System.Windows;
#else
using System.Windows;
#endif
using System.Globalization;

namespace DevComponents.WpfEditors.Primitives
{
    /// <summary>
    /// Represents editor primitive element that can be used to enter and manage double number input.
    /// </summary>
    public class EditorDoubleInput : EditorNumericInput
    {
        #region Internal Implementation

        #region DisplayFormatProperty
        /// <summary>
        /// Identifies the DisplayFormat dependency property.
        /// </summary>
        public static readonly DependencyProperty DisplayFormatProperty =
            DependencyProperty.Register("DisplayFormat", typeof(string), typeof(EditorDoubleInput),
            new FrameworkPropertyMetadata("N2", FrameworkPropertyMetadataOptions.AffectsMeasure));
        /// <summary>
        /// Gets or sets the format to be used to display Editor value. Please see formatting section of .NET Framework help for more details.
        /// </summary>
        [Category("Behavior")]
        public string DisplayFormat
        {
            get { return (string)GetValue(DisplayFormatProperty); }
            set { SetValue(DisplayFormatProperty, value); }
        }
        #endregion

        #region MinValueProperty
        /// <summary>
        /// Identifies the MinValue dependency property.
        /// </summary>
        public static readonly DependencyProperty MinValueProperty =
            DependencyProperty.Register("MinValue", typeof(double), typeof(EditorDoubleInput),
            new FrameworkPropertyMetadata(double.MinValue, OnMinValueChanged));
        private static void OnMinValueChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            if(o is EditorDoubleInput)
                ((EditorDoubleInput)o).OnMinValueChanged((double)e.OldValue, (double)e.NewValue);
        }
        /// <summary>
        /// Called when value of the MinValue dependency property changes.
        /// </summary>
        /// <param name="oldValue">Property old value.</param>
        /// <param name="newValue">Property new value.</param>
        protected virtual void OnMinValueChanged(double oldValue, double newValue)
        {
            if(newValue >= 0)
                this.AllowsNegativeValue = false;
            else
                this.AllowsNegativeValue = true;

            if(this.Value < newValue)
            {
                if(!this.IsEmpty || (this.IsEmpty && !this.AllowEmptyState))
                    this.Value = newValue;
            }
        }
        /// <summary>
        /// Gets or sets the minimum value the editor can display.
        /// </summary>
        public double MinValue
        {
            get { return (double)GetValue(MinValueProperty); }
            set { SetValue(MinValueProperty, value); }
        }
        #endregion

        #region MaxValueProperty
        /// <summary>
        /// Identifies the MaxValue dependency property.
        /// </summary>
        public static readonly DependencyProperty MaxValueProperty =
            DependencyProperty.Register("MaxValue", typeof(double), typeof(EditorDoubleInput),
            new FrameworkPropertyMetadata(double.MaxValue, OnMaxValueChanged));
        private static void OnMaxValueChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            if(o is EditorDoubleInput)
                ((EditorDoubleInput)o).OnMaxValueChanged((double)e.OldValue, (double)e.NewValue);
        }
        /// <summary>
        /// Called when value of the MaxValue dependency property changes.
        /// </summary>
        /// <param name="oldValue">Property old value.</param>
        /// <param name="newValue">Property new value.</param>
        protected virtual void OnMaxValueChanged(double oldValue, double newValue)
        {
            if(this.Value > newValue)
            {
                if(!this.IsEmpty || (this.IsEmpty && !this.AllowEmptyState))
                    this.Value = newValue;
            }
        }
        /// <summary>
        /// Gets or sets the maximum value the editor can have.
        /// </summary>
        public double MaxValue
        {
            get { return (double)GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }
        #endregion

        #region ValueProperty
        /// <summary>
        /// Identifies the Value dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(double?), typeof(EditorDoubleInput),
            new FrameworkPropertyMetadata(null, (FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender), OnValueChanged, OnCoerceValue));
        private static object OnCoerceValue(DependencyObject o, object value)
        {
            return ((EditorDoubleInput)o).OnCoerceValue((double?)value);
        }
        private static void OnValueChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            EditorDoubleInput ctrl = o as EditorDoubleInput;
            if(ctrl != null)
                ctrl.OnValueChanged((double?)e.OldValue, (double?)e.NewValue);
        }
        /// <summary>
        /// Coerces the value of the Value dependency property.
        /// </summary>
        /// <param name="value">Value to coerce.</param>
        /// <returns>Coerced value.</returns>
        protected virtual double? OnCoerceValue(double? value)
        {
            if(!value.HasValue && !this.AllowEmptyState)
                value = 0d;
            if(value < this.MinValue)
                value = this.MinValue;
            else if(value > this.MaxValue)
                value = this.MaxValue;
            return value;
        }
        /// <summary>
        /// Occurs when value of the Value dependency property changes.
        /// </summary>
        /// <param name="oldValue">Property old value.</param>
        /// <param name="newValue">Property new value.</param>
        protected virtual void OnValueChanged(double? oldValue, double? newValue)
        {
            if(!this._InternalValueAssignment)
            {
                if(!newValue.HasValue)
                    this.IsEmpty = true;
                else
                {
                    if(this.IsEmpty)
                        this.IsEmpty = false;
                    if(this.IsKeyboardFocused)
                        this.TextInputComplete(false);
                }
                this.ResetInputStack();
                OnValueChanged();
            }
            if(!IsEnabled)
                InvalidateMeasure();
        }
        /// <summary>
        /// Gets or sets the editor value.
        /// </summary>
        public double? Value
        {
            get { return (double?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }
        #endregion

        #region IncrementProperty
        /// <summary>
        /// Identifies the Increment dependency property.
        /// </summary>
        public static readonly DependencyProperty IncrementProperty =
            DependencyProperty.Register("Increment", typeof(double), typeof(EditorDoubleInput),
            new FrameworkPropertyMetadata((double)1));
        /// <summary>
        /// Gets or sets the increment value used whenever user clicks spinner buttons or presses Up or Down keys on the keyboard.
        /// </summary>
        public double Increment
        {
            get { return (double)GetValue(IncrementProperty); }
            set { SetValue(IncrementProperty, value); }
        }
        #endregion

        #region Private Variables

        private bool _InternalValueAssignment = false;

        #endregion
        #region Input stack
        protected override string GetInputStringValue()
        {
            return this.Text;
        }
        protected override bool AcceptKeyPress(TextCompositionEventArgs e)
        {
            string dp = this.NumberDecimalSeparator;
            if (e.Text == dp && !this.InputStack.Contains(dp))
                return true;
            return base.AcceptKeyPress(e);
        }

        protected override void OnInputStackChanged()
        {
            if (this.InputStack.Length > 0)
            {
                this.IsEmpty = false;
                if (this.InputStack == "-")
                {
                    SetValue(0d, true);
                    return;
                }
                else if (this.InputStack == this.NumberDecimalSeparator || this.InputStack == "-" + this.NumberDecimalSeparator)
                {
                    SetValue(0d, true);
                    return;
                }
                else
                    SetValue(double.Parse(this.InputStack, NumberStyles.Number, EditorsSettings.GetActiveCulture()), true);
            }
            else if (this.AllowEmptyState)
            {
                this.IsEmpty = true;
                this.SetValue(null);
            }
            else
                this.SetValue(0);

            base.OnInputStackChanged();
        }

        protected override bool IsNumeric(string t)
        {
            if (t.Length == 0)
                return false;
            else if (t.Length == 1)
                return (t[0] >= '0') && (t[0] <= '9');
            else
            {
                double o = 0d;
                return double.TryParse(t, out o);
            }
        }
        protected override void OnInputKeyAccepted()
        {
            this.CheckInputComplete(true);
            base.OnInputKeyAccepted();
        }
        /// <summary>
        /// Checks if input is complete.
        /// </summary>
        /// <param name="sendNotification">Indicates whether input complete notification should be sent.</param>
        private void CheckInputComplete(bool sendNotification)
        {
            string s1 = "";
            string s2 = "";
            if (this.InputStack.Length > 0)
            {
                if (this.InputStack.Contains(this.NumberDecimalSeparator))
                {
                    s1 = this.InputStack + "1";
                    s2 = s1;
                }
                else
                {
                    s1 = this.InputStack + this.NumberDecimalSeparator;
                    s2 = this.InputStack + "0";
                }
            }
            if (this.InputStack == "-" || this.InputStack.StartsWith(this.NumberDecimalSeparator) || this.InputStack == "-" + this.NumberDecimalSeparator)
                return;
            if (this.Value == this.MaxValue || (!this.ValidateNewInputStack(s1) && !this.ValidateNewInputStack(s2)))
                this.TextInputComplete(sendNotification);
        }
        #endregion
        protected override void OnInputLostFocus()
        {
            this.ValidateValue();
            base.OnInputLostFocus();
        }
        /// <summary>
        /// Validates the value.
        /// </summary>
        protected virtual void ValidateValue()
        {
            if (this.Value < this.MinValue)
                this.Value = this.MinValue;
            else if (this.Value > this.MaxValue)
                this.Value = this.MaxValue;
        }

        protected override void OnAllowEmptyStateChanged(bool oldValue, bool newValue)
        {
            if (!newValue)
                this.CoerceValue(ValueProperty);
            base.OnAllowEmptyStateChanged(oldValue, newValue);
        }

        /// <summary>
        /// Sets the value without invoking the re-format and raising the value-changed.
        /// </summary>
        /// <param name="i"></param>
        /// <param name="raiseValueChanged"></param>
        private void SetValue(double? i, bool raiseValueChanged)
        {
            _InternalValueAssignment = true;
            try
            {
                if (i.HasValue)
                {
                    if (i.Value < this.MinValue || i.Value > this.MaxValue)
                    {
                        if (this.IsFocused)
                        {
                            this.InvalidateMeasure();
                            this.InvalidateVisual();
                            return;
                        }
                    }
                }
                bool raise = (this.Value != i) || raiseValueChanged;
                this.Value = i;

                if (raise)
                    this.OnValueChanged();

                this.InvalidateMeasure();
                this.InvalidateVisual();
            }
            finally
            {
                _InternalValueAssignment = false;
            }
        }
        private void SetValue(double? i)
        {
            SetValue(i, false);
        }

        /// <summary>
        /// Gets the string being measured for control size.
        /// </summary>
        /// <returns>String being measured for control size.</returns>
        protected override string GetMeasureString()
        {
            string s = this.GetRenderString();
            if ((this.IsEmpty || !this.Value.HasValue) && this.AllowEmptyState)
                s = "T";
            else if (this.InputStack == "-" && this.Value == 0)
                s = "-";
            else if (this.InputStack == this.NumberDecimalSeparator || this.InputStack == "-" + this.NumberDecimalSeparator)
            {
                if (this.Value == 0)
                    return this.InputStack;
            }
            if (this.IsFocused && !string.IsNullOrEmpty(this.InputStack))
            {
                double newValue = 0;
                if (TryParse(this.InputStack, out newValue))
                {
                    if (newValue > this.MaxValue || newValue < this.MinValue)
                        return this.InputStack;
                }
            }
            return s;
        }
        /// <summary>
        /// Gets string that is currently displayed as being rendered.
        /// </summary>
        /// <returns>Renderig string.</returns>
        protected override string GetRenderString()
        {
            if ((this.IsEmpty || !this.Value.HasValue) && this.AllowEmptyState)
                return "";
            else if (this.InputStack == "-" && this.Value == 0)
                return "-";
            else if (this.InputStack == this.NumberDecimalSeparator || this.InputStack == "-" + this.NumberDecimalSeparator)
            {
                if (this.Value == 0)
                    return this.InputStack;
            }
            if (this.IsFocused && !string.IsNullOrEmpty(this.InputStack))
            {
                double newValue = 0;
                if (TryParse(this.InputStack, out newValue))
                {
                    if(newValue > this.MaxValue || newValue < this.MinValue)
                        return this.InputStack;
                }
            }
            return ConvertToString(this.Value,true);
        }

        /// <summary>
        /// Negates the value.
        /// </summary>
        /// <returns><see langword="True"/> if operation completed successfully otherwise <see langword="false"/>.</returns>
        protected override bool NegateValue()
        {
            if (!this.IsEmpty && this.Value != 0 && this.Value.HasValue && this.MaxValue >= 0)
            {
                double d = -((double)this.Value);
                if (d < this.MinValue)
                    d = this.MinValue;
                if (d > this.MaxValue)
                    d = this.MaxValue;
                this.SetValueDirect(FormatNumber(d));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Resets the value. Forces internal re-format for the value in case DisplayFormat has changed.
        /// </summary>
        protected override void ResetValue()
        {
            double? i = null;
            if (!this.AllowEmptyState)
                i = 0;
            if (this.MinValue > i)
                i = this.MinValue;
            if (i > this.MaxValue)
                i = this.MaxValue;
            this.SetValue(i);
            this.InvalidateMeasure();
            this.InvalidateVisual();
        }

        private void SetValueDirect(string s)
        {
            if (this.SetInputStack(s))
                this.SetInputPosition(this.InputStack.Length);
        }

        protected override bool ValidateNewInputStack(string s)
        {
            if (s.Length > 0)
            {
                if (s == "-" && this.AllowsNegativeValue)
                    return true;
                if (s == this.NumberDecimalSeparator || s == "-" + this.NumberDecimalSeparator)
                    return true;
                double dval = 0;
                if (this.TryParse(s, out dval))
                {
                    if ((dval > this.MaxValue && this.MaxValue >= 0) || (dval < this.MinValue && this.MinValue < 0))
                        return false;
                    // Make sure that he number of decimal palces in the stack is not greater than number is display format
                    string rs = this.ConvertToString(dval, true, true);
                    if (s.Contains(this.NumberDecimalSeparator) && rs.Contains(this.NumberDecimalSeparator))
                    {
                        int l = this.GetNumberOfDecimalPlaces();
                        int l2 = s.Substring(s.IndexOf(this.NumberDecimalSeparator) + 1).Length;
                        if (l > 0 && (l2) > l)
                            return false;
                    }
                    return true;
                }
                else return false;
            }
            else
                return base.ValidateNewInputStack(s);
        }

        private int GetNumberOfDecimalPlaces()
        {
            if (string.IsNullOrEmpty(this.DisplayFormat))
            {
                IFormatProvider format = EditorsSettings.GetActiveCulture().GetFormat(typeof(NumberFormatInfo)) as IFormatProvider;
                if (format != null && format is NumberFormatInfo)
                {
                    return ((NumberFormatInfo)format).NumberDecimalDigits;
                }
            }
            else
            {
                string rs = this.ConvertToString(11.111111111111d, true, true);

                return rs.Substring(rs.IndexOf(this.NumberDecimalSeparator) + 1).Length;
            }
            return 2;
        }

        internal bool TryParse(string s, out double value)
        {
            IFormatProvider format = EditorsSettings.GetActiveCulture().GetFormat(typeof(NumberFormatInfo)) as IFormatProvider;
            if (format != null)
            {
                return double.TryParse(s, NumberStyles.Number, format, out value);
            }
            else
            {
                return double.TryParse(s, out value);
            }
        }

        /// <summary>
        /// Increases the editor value by a predefined amount. Typically the up spinner button on the keyboard invokes this method.
        /// </summary>
        public override void IncreaseValue()
        {
            double pval = (this.Value.HasValue ? this.Value.Value : 0) + this.Increment;
            if (this.Value < this.MaxValue && pval > this.MaxValue)
                pval = this.MaxValue;
            if (pval <= this.MaxValue)
            {
                if (this.IsEmpty && this.AllowEmptyState)
                    pval = Math.Max(0, this.MinValue);
                this.SetValueDirect(this.StripNonNumeric(this.FormatNumber(pval)));
                this.CheckInputComplete(false);
            }

            base.IncreaseValue();
        }
        /// <summary>
        /// Decreases the editor value by a predefined amount. Typically the down spinner button on the keyboard invokes this method.
        /// </summary>
        public override void DecreaseValue()
        {
            double pval = (this.Value.HasValue ? this.Value.Value : 0) - this.Increment;
            if (this.Value > this.MinValue && pval < this.MinValue)
                pval = this.MinValue;
            if (pval >= this.MinValue)
            {
                this.SetValueDirect(this.StripNonNumeric(this.FormatNumber(pval)));
                this.CheckInputComplete(false);
            }

            base.DecreaseValue();
        }

        private string ConvertToString(double? d)
        {
            return this.ConvertToString(d, false, false);
        }
        private string ConvertToString(double? d, bool useFormat)
        {
            return this.ConvertToString(d, useFormat, false);
        }
        private string ConvertToString(double? value, bool useFormat, bool forceDisplayFormat)
        {
            if (!value.HasValue)
                return "";

            double dif = 0;
            if (value.HasValue)
                dif = (double)value.Value;

            string rf = this.FormatNumber(dif);

            if (forceDisplayFormat == false && (this.DisplayFormat.Length == 0 || this.IsKeyboardFocused || !useFormat))
            {
                if (this.InputStack.Contains(this.NumberDecimalSeparator))
                {
                    if (!rf.Contains(this.NumberDecimalSeparator))
                        rf = rf + this.InputStack.Substring(this.InputStack.IndexOf(this.NumberDecimalSeparator));
                    else if (rf.Substring(rf.IndexOf(this.NumberDecimalSeparator)) != this.InputStack.Substring(this.InputStack.IndexOf(this.NumberDecimalSeparator)))
                        rf = rf.Substring(0, rf.IndexOf(this.NumberDecimalSeparator)) + this.InputStack.Substring(this.InputStack.IndexOf(this.NumberDecimalSeparator));
                }
            }
            else if(this.DisplayFormat.Length > 0)
            {
                try
                {
                    IFormatProvider format = EditorsSettings.GetActiveCulture().GetFormat(typeof(NumberFormatInfo)) as IFormatProvider;
                    if (format != null)
                    {
                        rf = dif.ToString(this.DisplayFormat, format);
                    }
                    else
                    {
                        rf = dif.ToString(this.DisplayFormat);
                    }
                }
                catch
                {
                    rf = dif.ToString();
                }
            }
            return rf;
        }

        private string FormatNumber(double d)
        {
            IFormatProvider format = EditorsSettings.GetActiveCulture().GetFormat(typeof(NumberFormatInfo)) as IFormatProvider;
            if (format != null)
            {
                if (!string.IsNullOrEmpty(this.DisplayFormat))
                    return d.ToString(DisplayFormat, format);
                else
                    return d.ToString(format);
            }
            else
            {
                if (!string.IsNullOrEmpty(this.DisplayFormat))
                    return d.ToString(DisplayFormat);
                else
                    return d.ToString();
            }
        }

        internal string StripNonNumeric(string p)
        {
            string r = "";
            for (int i = 0; i < p.Length; i++)
            {
                if ((p[i].ToString() == this.NumberDecimalSeparator) || (p[i] >= '0' && p[i] <= '9' || (i == 0 && p[i] == '-')))
                    r += p[i];
                else if (r.Length > 0 && p[i].ToString() == this.NumberThousandsSeparator)
                { continue; }
                else if (r.Length > 0)
                {
                    break;
                }
            }
            return r;
        }

        private string NumberDecimalSeparator
        {
            get { return EditorsSettings.GetActiveCulture().NumberFormat.NumberDecimalSeparator; }
        }

        private string NumberThousandsSeparator
        {
            get { return EditorsSettings.GetActiveCulture().NumberFormat.NumberGroupSeparator; }
        }

        /// <summary>
        /// Gets string represented by the Editor.
        /// </summary>
        [Browsable(false)]
        public virtual string Text
        {
            get
            {
                if (this.IsEmpty && this.AllowEmptyState)
                    return "";
                else
                    return this.ConvertToString(this.Value, true, true);
            }
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            return this.GetRenderString();
        }
        #endregion
    }
}
