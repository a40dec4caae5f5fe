/*
 * Maps a calendar filter period (daily, weekly, bi-weekly, monthly) to one of four settable
 * objects, so a view can show different content for each period. The mapping is one-way, because
 * ConvertBack throws.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Activities.Enumerations;

namespace EvraTo.Framework.Dashboard.HSEQManager.View.Activities.Converters
{
    class CalendarFilterItemTypeToResourceConverter : IValueConverter
    {
        public object DailyPath { get; set; }
        public object WeeklyPath { get; set; }
        public object BiWeeklyPath { get; set; }
        public object MonthlyPath { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object path = null;
            // Only a boxed CalendarFilterItemType matches here. Any other value, including null or
            // the period's name as a string, skips the switch and returns null.
            if (value is CalendarFilterItemType)
            {
                var filterValue = (CalendarFilterItemType) value;
                switch (filterValue)
                {
                    case CalendarFilterItemType.Daily:
                        path = DailyPath;
                        break;
                    case CalendarFilterItemType.Weekly:
                        path = WeeklyPath;
                        break;
                    case CalendarFilterItemType.BiWeekly:
                        path = BiWeeklyPath;
                        break;
                    case CalendarFilterItemType.Monthly:
                        path = MonthlyPath;
                        break;
                }
            }
            // An enum member not listed in the switch also leaves path null, and so does a period
            // whose property was never set.
            return path;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
