/*
 * Translates between an enum-valued binding source and a boolean target: Convert reports whether
 * the bound value matches the parameter, and ConvertBack writes the parameter back to the source
 * when the target becomes true.
 */
using System;
using System.Windows.Data;

namespace EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Data
{

    public class EnumToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Two nulls count as a match, so a null source can be paired with a null parameter.
            if (parameter == null && value == null)
            {
                return true;
            }
            else if (parameter != null && value != null)
            {
                if (parameter.GetType().IsEnum && value.GetType().IsEnum)
                {
                    // Compares underlying integer values rather than enum types, so values of two
                    // different enum types that both equal 1 return true.
                    return (int)parameter == (int)value;
                }
            }

            // Reached when only one side is null or either side is not an enum.
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Hands back the parameter only when checked; unchecking leaves the source untouched.
            if (value is bool && (bool)value)
            {
                return parameter;
            }

            // Binding.DoNothing tells WPF to skip updating the source.
            return Binding.DoNothing;
        }
    }
}
