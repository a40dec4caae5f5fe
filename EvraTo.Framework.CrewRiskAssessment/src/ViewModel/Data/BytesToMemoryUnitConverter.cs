/*
 * WPF value converter that shows a byte count as text of the form "value unit", rounded to two
 * decimals. A size that rounds to zero in megabytes is shown in kilobytes instead; converting back
 * is not supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;

namespace EvraTo.Framework.CrewRiskAssessment.ViewModel.Data
{
    public class BytesToMemoryUnitConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double convertedValue = 0;

            // Without a MemoryUnitInBytes parameter, the result is always "0 KB", whatever the
            // value.
            if (parameter != null && parameter.GetType() == typeof(MemoryUnitInBytes))
            {
                string unit = string.Empty;

                convertedValue = GetConvertedSize(System.Convert.ToDouble(value), (MemoryUnitInBytes)parameter, ref unit);

                return string.Format("{0} " + unit, convertedValue);
            }

            return "0 KB";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Sets unit only for MB or KB. A size that rounds to 0 MB is recomputed in KB. If that
        /// also rounds to 0, the value is 0 and unit stays as passed in, so Convert shows "0 " with
        /// an empty unit.
        /// </summary>
        public static double GetConvertedSize(double sizeInBytes, MemoryUnitInBytes memoryUnit, ref string unit)
        {
            double convertedValue = Math.Round(SharedFunctions.ConvertFileSizeFromBytes(sizeInBytes, memoryUnit), 2);

            if (convertedValue != 0 && memoryUnit == MemoryUnitInBytes.MB)
            {
                unit = "MB";
            }

            if (convertedValue != 0 && memoryUnit == MemoryUnitInBytes.KB)
            {
                unit = "KB";
            }

            // If conversion to MB is 0, convert sizeInBytes to KB
            if (convertedValue == 0 && memoryUnit == MemoryUnitInBytes.MB)
            {
                convertedValue = Math.Round(SharedFunctions.ConvertFileSizeFromBytes(sizeInBytes, MemoryUnitInBytes.KB), 2);
                unit = "KB";
            }

            return convertedValue;
        }
    }
}
