using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace EvraTo.Framework.Resource
{
    /// <summary>
    /// Converts a value to a boolean by lists of values: false when the value's text is one of
    /// <see cref="FalseConditionValues"/>, true when it is one of <see cref="TrueConditionValues"/>.
    /// Null, and any other value when a true-list is given, yield <see cref="Default"/>; with only a
    /// false-list, any other value is true. Lists are comma separated.
    /// </summary>
    public class ConditionToBooleanConverter : IValueConverter
    {
        public string FalseConditionValues { get; set; }

        public string TrueConditionValues { get; set; }

        public bool Default { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return Default;
            }

            string valueText = System.Convert.ToString(value, CultureInfo.InvariantCulture);
            if (Contains(FalseConditionValues, valueText))
            {
                return false;
            }

            if (Contains(TrueConditionValues, valueText))
            {
                return true;
            }

            return string.IsNullOrWhiteSpace(TrueConditionValues) ? true : Default;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }

        private static bool Contains(string list, string text)
        {
            if (string.IsNullOrWhiteSpace(list))
            {
                return false;
            }

            return list.Split(',').Select(item => item.Trim()).Any(item => string.Equals(item, text, StringComparison.OrdinalIgnoreCase));
        }
    }
}
