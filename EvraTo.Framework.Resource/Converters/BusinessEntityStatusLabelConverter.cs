using System;
using System.Globalization;
using System.Windows.Data;

namespace EvraTo.Framework.Resource.Converters
{
    /// <summary>
    /// Turns a busy flag into the label shown while a record is worked on: "Loading..." while busy,
    /// otherwise the parameter (or nothing). Any other value is shown as its text.
    /// </summary>
    public class BusinessEntityStatusLabelConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool isBusy)
            {
                return isBusy ? "Loading..." : (parameter as string ?? string.Empty);
            }

            return value == null ? string.Empty : System.Convert.ToString(value, culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
