/*
 * Maps a decimal to one of four brushes set from outside, red for the highest values and green for
 * the lowest; if a brush is left unset, its band returns null.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace EvraTo.Framework.Dashboard.TechnicalManager.Converters
{
    public class RedEventTriggerConverter : IValueConverter
    {
        #region properties
        public Brush RedBrush { get; set; }
        public Brush OrangeBrush { get; set; }
        public Brush YellowBrush { get; set; }
        public Brush GreenBrush { get; set; }
        #endregion

        #region Methods
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // This unboxing cast needs a boxed decimal; a double, an int or a null value throws.
            var inputValue = (decimal)value;

            if (inputValue >= 0.8M)
            {
                return RedBrush;

            }
            else if (inputValue >= 0.6M)
            {
                return OrangeBrush;

            }
            else if (inputValue > 0.4M)
            {
                return YellowBrush;
            }

            else return GreenBrush;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException("Only one way bindings are supported with this converter");
        }
        #endregion
    }
}
