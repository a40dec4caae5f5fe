using System;
using System.Collections;
using System.Globalization;
using System.Windows.Data;

namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// Gives the 1-based position of a row's item (first value) in the grid's items (second value).
    /// </summary>
    internal sealed class LineNumberConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null || values.Length < 2 || !(values[1] is IList items))
            {
                return string.Empty;
            }

            int index = items.IndexOf(values[0]);
            return index < 0 ? string.Empty : (index + 1).ToString(culture);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
