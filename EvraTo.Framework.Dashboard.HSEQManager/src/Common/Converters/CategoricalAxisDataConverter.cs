/*
 * Decodes a base64-encoded CategoricalAxisData from the bound value's string form. It returns the
 * decoded object's IsVisible flag or its Data, depending on which converter flag is set, and it
 * cannot convert back.
 */
using System;
using System.Windows.Data;
using EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting;

namespace EvraTo.Framework.Dashboard.HSEQManager.Common.Converters
{
    public class CategoricalAxisDataConverter : IValueConverter
    {
        public bool CanReturnVisiblility { get; set; }
        public bool CanReturnData { get; set; }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A DateTime payload is tried first and a decimal? payload second. A null binding
            // value throws here because ToString is called on it.
            var val = TryToRetunValue<DateTime>(value.ToString());
            if(val == null)
            {
                val = TryToRetunValue<decimal?>(value.ToString());
            }
            // Returns null when neither payload type decodes, or when neither flag is set.
            return val;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException("Two binding not applicable");
        }


        private object TryToRetunValue<T>(string encodedDataString)
        {
            var categoricalData = CategoricalAxisData<T>.GetObjectInstanceFromBase64String(encodedDataString);
            if(categoricalData != null)
            {
                // CanReturnVisiblility wins when both flags are true.
                if(CanReturnVisiblility)
                {
                    return categoricalData.IsVisible;
                }
                else if (CanReturnData)
                {
                    return categoricalData.Data;
                }

            }
            return null;
        }
    }
}
