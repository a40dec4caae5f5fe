using System;
using System.Collections;
using System.Globalization;
using System.Windows.Data;

namespace EvraTo.Framework.Resource.Converters
{
    /// <summary>
    /// Converts a value to true when it holds something: not null, not a blank string, not an empty
    /// collection. A parameter of "Inverse" turns the answer round.
    /// </summary>
    public class EmptyValueToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool hasValue = HasValue(value);
            if (string.Equals(parameter as string, "Inverse", StringComparison.OrdinalIgnoreCase))
            {
                hasValue = !hasValue;
            }

            return hasValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }

        /// <summary>
        /// Tells whether the value holds something.
        /// </summary>
        internal static bool HasValue(object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return false;
            }

            if (value is string text)
            {
                return !string.IsNullOrWhiteSpace(text);
            }

            if (value is ICollection collection)
            {
                return collection.Count > 0;
            }

            if (value is IEnumerable sequence)
            {
                return sequence.GetEnumerator().MoveNext();
            }

            return true;
        }
    }
}
