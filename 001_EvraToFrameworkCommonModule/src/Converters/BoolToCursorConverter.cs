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
            // A null or non-bool value throws on this unboxing.
            var isCrossHairs = (bool)value;
            // Returns cursor names as strings, relying on the binding target to convert them.
            if (isCrossHairs)
                return "Cross";
            else
                return "Hand";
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
