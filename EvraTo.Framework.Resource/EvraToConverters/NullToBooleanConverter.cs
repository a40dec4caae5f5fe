using System;
using System.Globalization;
using System.Windows.Data;

namespace EvraTo.Framework.Resource.EvraToConverters
{
    /// <summary>
    /// True when the value is not null; a parameter of "Inverse" gives true for null instead.
    /// </summary>
    public class NullToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool isSet = value != null;
            return string.Equals(parameter as string, "Inverse", StringComparison.OrdinalIgnoreCase) ? !isSet : isSet;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
