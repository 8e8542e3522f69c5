/*
 * A WPF control for picking a bet amount with a slider and a text box taken from its template.
 * OnApplyTemplate finds both parts and the two text box styles, wires focus, key and text-input
 * handlers, and binds the BetConverterContext resource to the data context's Table. Wheel turns
 * anywhere in the host window step the slider while it is the player's turn. Enter in the text box
 * runs DefaultAction, and the SetBetAmount command writes an amount straight into the current
 * turn. Each handler reaches the table through the text box's DataContext as an ActionsCtrl.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Resources;
using TORRILOR.Game.Poker;
using TORRILOR.Metrics;
using TORRILOR.Service;
using TORRILOR.Game.Poker.Zones;
using TORRILOR.Util;
using CommonUI;
using PokerClient.UI.Converters;
using CommonUI.Util;
using ICommand = System.Windows.Input.ICommand;

namespace PokerClient.UI.Controls
{
    public class BetPanelCtrl : Control
    {
        /// <summary>
        /// Action that Enter in the bet text box sends to ActionsCtrl.HandleActionCommand.
        /// </summary>
        public static readonly DependencyProperty DefaultActionProperty =
            DependencyProperty.Register("DefaultAction", typeof(ActionInfoBase<PokerPlayerActions>), typeof(BetPanelCtrl),
                                        new UIPropertyMetadata(null));

        static BetPanelCtrl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BetPanelCtrl),
                                                     new FrameworkPropertyMetadata(typeof(BetPanelCtrl)));
        }

        public BetPanelCtrl()
        {
            // Lets a SetBetAmount command raised inside this control, with an optional amount as
            // its parameter, set the current turn's bet.
            CommandBindings.Add(new CommandBinding(BetSliderCommands.SetBetAmount, ExecuteSetBetAmount));
        }

        public ActionInfoBase<PokerPlayerActions> DefaultAction
        {
            get { return (ActionInfoBase<PokerPlayerActions>) GetValue(DefaultActionProperty); }
            set { SetValue(DefaultActionProperty, value); }
        }

        private Style _defaultStyle;
        private Style _focusedStyle;

        private TextBox _betAmountTextBox;

        private Slider _betAmountSlider;

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // The wheel handler is attached to the ancestor window, so wheel turns anywhere in
            // that window move the slider. If no Window ancestor is found at initialization, the
            // wheel is never hooked.
            var window = VisualTreeSearch.FindByParentType(this, typeof(Window)) as Window;
            if (window != null)
            {
                window.MouseWheel += BetAmountSliderOnMouseWheel;
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The template must supply these two named parts and both style resources; each lookup
            // is only checked by a debug assertion.
            _betAmountSlider = Template.FindName("PART_Slider", this) as Slider;
            DebugUtil.AssertNotNull(_betAmountSlider);

            _defaultStyle = Template.Resources["BetAmountTextBoxDefaultStyle"] as Style;
            DebugUtil.AssertNotNull(_defaultStyle);

            _focusedStyle = Template.Resources["BetAmountTextBoxFocusedStyle"] as Style;
            DebugUtil.AssertNotNull(_focusedStyle);

            _betAmountTextBox = Template.FindName("PART_BetAmountTextBox", this) as TextBox;
            DebugUtil.AssertNotNull(_betAmountTextBox);

            TextBoxTextOverrideBehavior.SetAlwaysOverride(_betAmountTextBox, true);

            _betAmountTextBox.GotFocus += BetAmountTextBoxOnGotFocus;
            _betAmountTextBox.LostFocus += BetAmountTextBoxOnLostFocus;
            _betAmountTextBox.KeyDown += BetAmountTextBoxOnKeyDown;
            _betAmountTextBox.PreviewTextInput += BetAmountTextBoxOnPreviewTextInput;

            // Binding DataContext.Table onto the shared converter context lets bet converters read
            // the current table.
            var context = FindResource("BetConverterContext") as BetConverterContext;
            if (context != null)
            {
                var table = new Binding("DataContext.Table");
                table.Source = this;
                table.BindsDirectlyToSource = true;
                BindingOperations.SetBinding(context, BetConverterContext.ContextProperty, table);
            }
        }

        private void BetAmountTextBoxOnKeyDown(object sender, KeyEventArgs e)
        {
            // Enter runs the default action only when a table is present, but the key is marked
            // handled in either case so it goes no further.
            if (e.Key == Key.Return || e.Key == Key.Return)
            {
                var actionsCtrl = (ActionsCtrl) _betAmountTextBox.DataContext;
                if (actionsCtrl?.Table != null)
                {
                    ActionsCtrl.HandleActionCommand.Execute(DefaultAction);
                }
                e.Handled = true;
            }
        }

        private void BetAmountTextBoxOnPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // A text chunk is rejected as soon as any character is not a digit, '.' or ','.
            // char.IsNumber also accepts non-ASCII numeric characters.
            e.Handled = !AreAllValidNumericChars(e.Text);
            OnPreviewTextInput(e);
        }

        private bool AreAllValidNumericChars(string str)
        {
            return str.All(c => char.IsNumber(c) || c == '.' || c == ',');
        }

        private void BetAmountTextBoxOnGotFocus(object sender, RoutedEventArgs routedEventArgs)
        {
            ServiceLocator.Get<IMetricsManager>().Report($"Bet_TextBoxGotFocus");
            _betAmountTextBox.Style = _focusedStyle;
            // Refreshing the multi-binding on focus makes the text box show the current bound
            // amount in the focused style.
            var binding = BindingOperations.GetMultiBindingExpression(_betAmountTextBox, TextBox.TextProperty);
            binding.UpdateTarget();
        }

        private void BetAmountTextBoxOnLostFocus(object sender, RoutedEventArgs routedEventArgs)
        {
            _betAmountTextBox.Style = _defaultStyle;
        }

        /// <summary>
        /// MinValue makes the first wheel event always report, since the elapsed time is far over
        /// ten seconds.
        /// </summary>
        private DateTime _mouseWheelMetricsReportStamp = DateTime.MinValue;

        private void BetAmountSliderOnMouseWheel(object sender, MouseWheelEventArgs mouseWheelEventArgs)
        {
            if (_betAmountTextBox == null || _betAmountSlider == null)
            {
                return;
            }

            var actionsCtrl = _betAmountTextBox.DataContext as ActionsCtrl;
            var table = actionsCtrl?.Table;
            if (table == null || !table.IsMyTurn)
            {
                return;
            }

            // Each notch moves one SmallChange up or down whatever the delta size; e.g. Value 10,
            // SmallChange 1, Delta 120 gives 11, then clamped to Minimum..Maximum.
            double val = _betAmountSlider.Value + (mouseWheelEventArgs.Delta > 0 ? _betAmountSlider.SmallChange : -_betAmountSlider.SmallChange);
            val = Math.Min(Math.Max(val, _betAmountSlider.Minimum), _betAmountSlider.Maximum);
            _betAmountSlider.Value = val;

            // Wheel metrics are sent at most once per ten seconds, however fast the wheel turns.
            if (DateTime.UtcNow - _mouseWheelMetricsReportStamp > TimeSpan.FromSeconds(10))
            {
                _mouseWheelMetricsReportStamp = DateTime.UtcNow;
                ServiceLocator.Get<IMetricsManager>().Report($"Bet_SliderMouseWheel");
            }
        }

        private void ExecuteSetBetAmount(object sender, ExecutedRoutedEventArgs e)
        {
            if (_betAmountSlider == null)
            {
                return;
            }

            var actionsCtrl = (ActionsCtrl) _betAmountTextBox.DataContext;
            var table = actionsCtrl?.Table;
            if (table == null)
            {
                return;
            }

            // -1.0 stands for no parameter and selects the turn's MaximumBetAmount; a parameter
            // "25" sets the bet to 25.
            double betAmount = -1.0;
            if (e.Parameter != null)
            {
                betAmount = ConvertUtil.ToDouble(e.Parameter.ToString(), 0d);
            }
            table.TableState.CurrentTurn.CurrentBetAmount = betAmount != -1.0 ? (decimal) betAmount : table.TableState.CurrentTurn.MaximumBetAmount;
        }
    }

    public static class BetSliderCommands
    {
        /// <summary>
        /// Routed command, so any element inside the control can raise it and reach the binding
        /// added in the constructor.
        /// </summary>
        public static ICommand SetBetAmount = new RoutedUICommand("SetBetAmount", "SetBetAmount", typeof (BetSliderCommands));
    }
}
