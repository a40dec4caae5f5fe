/*
 * Maps a calendar filter choice (daily, weekly, bi-weekly or monthly) to one of four resources
 * supplied by the caller, for one-way bindings only.
 */
namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.View.Activities.Converters
{
    using System;
    using System.Windows.Data;
    using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.Enumerations;

    internal class CalendarFilterItemTypeToResourceConverter : IValueConverter
    {
        /// <summary>
        /// Typed as object so any resource, such as a geometry or an image, can be assigned; a
        /// property left unset yields null for its filter type.
        /// </summary>
        public object DailyPath { get; set; }

        public object WeeklyPath { get; set; }

        public object BiWeeklyPath { get; set; }

        public object MonthlyPath { get; set; }


        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            object returnValue = null;
            // Only a boxed CalendarFilterItemType matches; a string name or any other value
            // returns null, as does an enum value outside the four cases.
            if (value is CalendarFilterItemType type)
            {
                switch (type)
                {
                    case CalendarFilterItemType.Daily:
                        returnValue = this.DailyPath;
                        break;
                    case CalendarFilterItemType.Weekly:
                        returnValue = this.WeeklyPath;
                        break;
                    case CalendarFilterItemType.BiWeekly:
                        returnValue = this.BiWeeklyPath;
                        break;
                    case CalendarFilterItemType.Monthly:
                        returnValue = this.MonthlyPath;
                        break;
                }
            }

            return returnValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
