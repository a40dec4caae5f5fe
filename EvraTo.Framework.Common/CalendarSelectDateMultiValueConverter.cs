using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace EvraTo.Framework.Common
{
    /// <summary>
    /// Gives the first selectable date of a calendar: the latest of the bound dates (so an end date cannot be before
    /// the start), or no limit when none is set.
    /// </summary>
    public class CalendarSelectDateMultiValueConverter : IMultiValueConverter
    {
        /// <inheritdoc />
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var dates = (values ?? new object[0]).OfType<DateTime>().ToList();
            if (dates.Count == 0)
            {
                return null;
            }

            return dates.Max().Date;
        }

        /// <inheritdoc />
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
