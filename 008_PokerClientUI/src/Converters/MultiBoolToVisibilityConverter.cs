/*
 * Combines several bound bool or Visibility values with And or Or and maps the outcome to Visible
 * or FalseValue. Negate swaps that mapping. Inputs that are neither type are skipped. If no input
 * is usable, the result stays false.
 */
using System;

namespace PokerClient.UI.Converters
{
    using System.Diagnostics.Contracts;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;

    public class MultiBoolToVisibilityConverter : IMultiValueConverter
    {
        public enum BooleanOperator
        {
            Or = 0,
            And = 1
        }

        public bool Negate { get; set; }
        /// <summary>
        /// FalseValue defaults to Hidden. Set it to Collapsed to also drop the element's layout
        /// space.
        /// </summary>
        public Visibility FalseValue { get; set; } = Visibility.Hidden;
        public BooleanOperator Operator { get; set; } = BooleanOperator.And;

        public MultiBoolToVisibilityConverter()
        {
        }

        /// <summary>
        /// This constructor serves code that builds the converter directly instead of setting
        /// properties in XAML.
        /// </summary>
        public MultiBoolToVisibilityConverter(BooleanOperator op, bool invertResult = false, Visibility falseVisibility = Visibility.Hidden)
        {
            FalseValue = falseVisibility;
            Negate = invertResult;
            Operator = op;
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // The first value seeds the result; each later value is combined
            // into it with the selected operator
            bool result=false;
            bool isFirst = true;
            for (int i=0; i<values.Length;i++)
            {
                bool value = false;
                // A Visibility input counts as true only when it is Visible; both Hidden and
                // Collapsed count as false.
                if (values[i] is bool) 
                    value = (bool)values[i];
                else if (values[i] is Visibility)
                    value=(Visibility) values[i]==Visibility.Visible;
                else
                {
                    // Inputs of other types, including null, are skipped entirely, so they neither
                    // seed the result nor change it.
                    continue;
                }
                
                if (isFirst)
                {
                    result = value;
                    isFirst = false;
                }
                else
                {
                    switch (Operator)
                    {
                        case BooleanOperator.Or:
                            result |= value;
                            break;
                        case BooleanOperator.And:
                            result &= value;
                            break;
                    }
                }
            }
            // For example, with And, the inputs true and Collapsed give false, which maps to
            // FalseValue. With Negate set, the same inputs give Visible.
            if (Negate)
                return result? FalseValue :Visibility.Visible;

            return result? Visibility.Visible : FalseValue;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
