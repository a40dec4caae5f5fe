/*
 * Reads a string-encoded CategoricalAxisData value from a binding and returns either its IsVisible
 * flag or its Data, as the two flags choose. CanReturnVisiblility wins when both flags are set.
 * Convert tries a DateTime payload first and a decimal? payload only if that gives null, and
 * ConvertBack always throws.
 */
using System;
using System.Windows.Data;
using EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting;

namespace EvraTo.Framework.Dashboard.TechnicalDirector.Common.Converters
{
    public class CategoricalAxisDataConverter : IValueConverter
    {
        public bool CanReturnVisiblility { get; set; }
        public bool CanReturnData { get; set; }


        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // value must not be null, since ToString is called on it with no check. Any null from
            // the DateTime attempt falls through to the decimal? attempt, including a decoded
            // payload with neither flag set.
            var returnValue = TryToRetunValue<DateTime>(value.ToString());
            if (returnValue == null)
            {
                returnValue = TryToRetunValue<decimal?>(value.ToString());
            }

            return returnValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException("Two binding not applicable");
        }

        private object TryToRetunValue<T>(string encodedDataString)
        {
            var converter = CategoricalAxisData<T>.GetObjectInstanceFromBase64String(encodedDataString);
            if (converter != null)
            {
                if (CanReturnVisiblility)
                {
                    return converter.IsVisible;
                }
                else if (CanReturnData)
                {
                    return converter.Data;
                }
            }
            return null;
        }
    }
}
