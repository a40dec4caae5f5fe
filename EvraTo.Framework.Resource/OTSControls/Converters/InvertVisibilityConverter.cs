using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace EvraTo.Framework.Resource.OTSControls.Converters
{
    /// <summary>
    /// Collapses an element when the bound flag (or visibility) says to show it, and shows it
    /// otherwise.
    /// </summary>
    public class InvertVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool shown = value is Visibility visibility ? visibility == Visibility.Visible : value is bool flag && flag;
            return shown ? Visibility.Collapsed : Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is Visibility visibility && visibility != Visibility.Visible;
        }
    }
}
