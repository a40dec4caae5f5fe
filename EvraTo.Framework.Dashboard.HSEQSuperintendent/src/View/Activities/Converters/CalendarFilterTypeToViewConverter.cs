/*
 * Translates the view model's CalendarFilterItemType into the calendar control's CalendarViewType
 * member by member, so the two enums can stay separate. ConvertBack is not supported, so bindings
 * must be one-way.
 */
namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.View.Activities.Converters
{
    using System;
	using System.Windows.Data;
    using EvraTo.Framework.Dashboard.HSEQSuperintendent.Common.Controls.DashboardCalendar;
    using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.Enumerations;

    public class CalendarFilterTypeToViewConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Daily is the fallback: null, a value of another type, or an enum value outside the
            // four cases all produce the daily view rather than null.
            CalendarViewType viewType = CalendarViewType.Daily;
            if (value is CalendarFilterItemType type)
            {
                // A new filter type needs a matching case here, or it silently shows the daily
                // view.
                switch (type)
                {
                    case CalendarFilterItemType.Daily:
                        viewType = CalendarViewType.Daily;
                        break;
                    case CalendarFilterItemType.Weekly:
                        viewType = CalendarViewType.Weekly;
                        break;
                    case CalendarFilterItemType.BiWeekly:
                        viewType = CalendarViewType.BiWeekly;
                        break;
                    case CalendarFilterItemType.Monthly:
                        viewType = CalendarViewType.Monthly;
                        break;
                }
            }

            return viewType;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
