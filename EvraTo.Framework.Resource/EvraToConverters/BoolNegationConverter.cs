/*
 * Flips a boolean in both directions, so a two-way binding writes back the negation; any value
 * that is not a boolean, null included, becomes null.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace EvraTo.Framework.Resource.EvraToConverters
{
    /// <summary>
    /// Negates a boolean both ways; null stays null.
    /// </summary>
    public class BoolNegationConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool flag ? !flag : null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool flag ? !flag : null;
        }
    }
}
