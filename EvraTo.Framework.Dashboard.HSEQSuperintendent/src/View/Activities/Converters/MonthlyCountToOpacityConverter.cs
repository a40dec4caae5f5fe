/*
 * Turns the total activity count of a calendar cell into an opacity, so busier cells draw more
 * strongly. The count comes from the first TotalActivityCountEventViewModel in the bound
 * collection.
 */
namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.View.Activities.Converters
{
    using System;
    using System.Collections;
    using System.Linq;
    using System.Windows.Data;
    using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.Calendar;

    internal class MonthlyCountToOpacityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
                              System.Globalization.CultureInfo culture)
        {
            // Zero makes the cell fully transparent when there is no collection or no count event.
            double returnValue = 0;
            if(value is IEnumerable events)
            {
                var socialEvent = events.OfType<TotalActivityCountEventViewModel>()
                                       .FirstOrDefault();
                if(socialEvent != null)
                {
                    // Dividing by 100 maps a count of 25 to 0.25 and a count of 100 to 1.0; the
                    // double cast keeps the result fractional.
                    returnValue = socialEvent.ActivityCount / (double)100;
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
