/*
 * Multi-binding converter that reports whether every bound value equals the first one. It returns
 * SuccessValue or FailValue, which default to true and false and can be set to any object, such as
 * a brush or Visibility, in XAML. Binding back is not supported.
 */
namespace PokerClient.UI.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;

    public class EqualCheckMultiConverter : IMultiValueConverter
    {
        public EqualCheckMultiConverter()
        {
            _successValue = (object) true;
            _failValue = (object) false;
        }

        public object SuccessValue
        {
            get { return _successValue; }
            set { _successValue = value; }
        }

        public object FailValue
        {
            get { return _failValue; }
            set { _failValue = value; }
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null)
                return _failValue;
            // A null array fails, but zero or one value has nothing to compare against, so it
            // counts as a match.
            if ( values.Length <= 1 )
                return _successValue;
            
            var baseObj = values[0];
            for (int i = 1; i < values.Length; i++)
            {
                var compareObj = values[i];
                
                // Two nulls count as equal. A null on only one side fails before Equals is
                // reached, so Equals is never called on null.
                if ( compareObj == null && baseObj == null)
                    continue;
                if ( compareObj == null && baseObj != null )
                    return _failValue;
                if ( compareObj != null && baseObj == null )
                    return _failValue;

                if ( compareObj.GetType().IsClass && !compareObj.Equals(baseObj) )
                    return _failValue;
                // The later value's Equals decides the match, so the types matter. A boxed long 1
                // does not equal a boxed int 1.
                if( compareObj.Equals(baseObj) == false )
                    return _failValue;
            }
            
            return _successValue;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        private object _successValue;
        private object _failValue;
    }
}
