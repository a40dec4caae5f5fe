using System;
using System.Globalization;
using System.Windows.Data;

namespace EvraTo.Framework.Common
{
    /// <summary>
    /// Gives a grid its row height: the height in the parameter, scaled by the text scale of the system.
    /// </summary>
    public class GridViewResizeRowValueConverter : IValueConverter
    {
        /// <inheritdoc />
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double height;
            if (parameter == null || !double.TryParse(parameter.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out height))
            {
                return Binding.DoNothing;
            }

            var scale = System.Windows.SystemFonts.MessageFontSize / 12d;
            return Math.Round(height * Math.Max(1d, scale));
        }

        /// <inheritdoc />
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
