/*
 * Inverts a binding's boolean in both directions, reading the bound value the way
 * BooleanConverter.ToBoolean reads bools, numbers and strings.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace EvraTo.Framework.Common.Controls.Converters
{
    /// <summary>
    /// Negates a boolean, both ways.
    /// </summary>
    public class BooleanNotConverter : IValueConverter
    {
        /// <inheritdoc />
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value read as false becomes true; for example null or "0" gives true, and 2.5
            // gives false.
            return !BooleanConverter.ToBoolean(value);
        }

        /// <inheritdoc />
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Negating again on the way back lets a two-way binding round-trip.
            return !BooleanConverter.ToBoolean(value);
        }
    }
}
