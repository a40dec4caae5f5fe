/*
 * Converts a bool binding value to a WPF cursor: true gives the cross-hair cursor and false the
 * hand cursor.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Data;


namespace EvraTo.Framework.Common.Module.Converters
{
    /// <summary>
    /// Converts bool to Cursor
    /// </summary>
    [ValueConversion(typeof(bool), typeof(System.Windows.Forms.Cursor))]
    public partial class BoolToCursorConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            // The value is unboxed directly, so a null or non-bool value throws instead of falling
            // back to a default cursor.
            var isCrossHairs = (bool)value;
            // Returns the matching WPF cursor.
            if (isCrossHairs)
                return System.Windows.Input.Cursors.Cross;
            else
                return System.Windows.Input.Cursors.Hand;
        }

        /// <summary>
        /// One-way converter.
        /// </summary>
        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }
    }
   
}
