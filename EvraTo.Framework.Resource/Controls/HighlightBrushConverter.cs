using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// Gives the highlight brush (third value) when the cell's text (first value) holds the search
    /// text (second value), ignoring case; nothing otherwise.
    /// </summary>
    internal sealed class HighlightBrushConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            string text = values != null && values.Length > 0 ? values[0]?.ToString() : null;
            string search = values != null && values.Length > 1 ? values[1] as string : null;
            Brush brush = values != null && values.Length > 2 ? values[2] as Brush : null;
            bool matches = !string.IsNullOrWhiteSpace(search) && text != null
                && text.IndexOf(search.Trim(), StringComparison.OrdinalIgnoreCase) >= 0;
            return matches ? brush : null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
