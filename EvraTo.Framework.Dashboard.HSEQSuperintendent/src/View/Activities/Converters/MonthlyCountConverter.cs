/*
 * Shows the total activity count of a calendar cell as text, read from the first
 * TotalActivityCountEventViewModel in the bound event collection.
 */
namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.View.Activities.Converters
{
    using System;
    using System.Collections;
    using System.Linq;
    using System.Windows.Data;
    using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.Calendar;

    internal class MonthlyCountConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
                              System.Globalization.CultureInfo culture)
        {
            // An empty string, not null, is shown when the value is not a collection or holds no
            // count event.
            string returnValue = "";
            if(value is IEnumerable events)
            {
                // OfType skips other event kinds and nulls; if several count events exist, only
                // the first is used.
                var socialEvent = events.OfType<TotalActivityCountEventViewModel>()
                                       .FirstOrDefault();
                if(socialEvent != null)
                {
                    returnValue = socialEvent.ActivityCount.ToString();
                }
            }

            return returnValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
                                  System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
