/*
 * A WPF value converter that decodes a bound value's string form as base64 categorical axis data.
 * It tries DateTime data first and nullable-decimal data second, then returns either the item's
 * visibility flag or its data, depending on which flag is set.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.Common.Converters
{
    using EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting;

    public class CategoricalAxisDataConverter : IValueConverter
    {
        public bool CanReturnVisiblility { get; set; }

        public bool CanReturnData { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must not be null, because ToString is called on it. Whenever the DateTime
            // attempt gives a non-null result, the decimal attempt is skipped.
            object retValue = TryToRetunValue<DateTime>(value.ToString());

            if (retValue == null)
            {
                // This branch is also reached when the DateTime decode worked but both flags are
                // false, because that path returns null as well.
                retValue = TryToRetunValue<decimal?>(value.ToString());
            }

            return retValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException("Two binding not applicable");
        }

        private object TryToRetunValue<T>(string encodedDataString)
        {
            var data = CategoricalAxisData<T>.GetObjectInstanceFromBase64String(encodedDataString);

            if (data != null)
            {
                // CanReturnVisiblility takes priority, so with both flags set only IsVisible is
                // returned. With neither flag set, the result is null even when decoding worked.
                if (this.CanReturnVisiblility)
                {
                    return data.IsVisible;
                }

                if (this.CanReturnData)
                {
                    return data.Data;
                }
            }

            return null;
        }
    }
}
