/*
 * Converts between a bound enum value and a bool, as a check box needs: Convert reports whether
 * the value equals the parameter, and ConvertBack hands back the parameter when true.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Data
{
    public class EnumToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (parameter == null && value == null)
            {
                return true;
            }
            else if (  parameter != null && value != null)
            {
                if (parameter.GetType().IsEnum && parameter.GetType().IsEnum)
                {
                    // Compares the unboxed int values, so values of two different enum types that
                    // share a number, such as 2, also match.
                    return (int)parameter== (int)value;
                }
            }        

            // Reached when only one side is null or the parameter is not an enum.
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Checking a box returns the parameter enum value itself; unchecking leaves the source
            // untouched.
            if (value is bool && (bool)value)
            {
                return parameter;
            }

            return Binding.DoNothing;
        }
    }
}
