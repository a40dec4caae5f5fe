using System;
using System.Globalization;
using System.Windows.Data;

using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Data
{
    /// <summary>
    /// Converter to convert Bytes to Mb/Gb
    /// </summary>
    public class BytesToMemoryUnitConverter : IValueConverter
    {
        /// <summary>
        /// For value bind from target - source
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <param name="targetType">Target type.</param>
        /// <param name="parameter">Parameter for conversion</param>
        /// <param name="culture">Culture.</param>
        /// <returns>Converted value</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double convertedSize = default(double);
            if (parameter != null && parameter.GetType() == typeof(MemoryUnitInBytes))
            {
                string unit = string.Empty;
                convertedSize = GetConvertedSize(System.Convert.ToDouble(value), (MemoryUnitInBytes)parameter, ref unit);
                // The number is formatted with the current thread culture, not the culture
                // argument, so the decimal separator follows the thread.
                return string.Format("{0} " + unit, convertedSize);
            }

            // Any parameter that is not a MemoryUnitInBytes falls back to this fixed text,
            // whatever the value.
            return "0 KB";
        }

        /// <summary>
        /// For value bind from source - target
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <param name="targetType">Target type.</param>
        /// <param name="parameter">Parameter for conversion</param>
        /// <param name="culture">Culture.</param>
        /// <returns>Converted value</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets the converted size.
        /// </summary>
        /// <param name="sizeInBytes">The size in bytes.</param>
        /// <param name="memoryUnit">The memory unit.</param>
        /// <param name="unit">The unit in which we convert.</param>
        /// <returns>converted Value</returns>
        public static double GetConvertedSize(double sizeInBytes, MemoryUnitInBytes memoryUnit, ref string unit)
        {
            // Rounded to two places first, so a size too small to show in the requested unit
            // rounds to zero and is caught below.
            double convertedSize = Math.Round(SharedFunctions.ConvertFileSizeFromBytes(sizeInBytes, memoryUnit), 2);
            //// add  Unit to value
            if (convertedSize != default(double) && memoryUnit == MemoryUnitInBytes.MB)
            {
                unit = "MB";
            }

            if (convertedSize != default(double) && memoryUnit == MemoryUnitInBytes.KB)
            {
                unit = "KB";
            }

            // An MB size that rounds to 0 is shown in KB instead, e.g. a size that rounds to 0.00
            // MB may still show as 3.5 KB. A KB size that rounds to 0 leaves unit unchanged, so
            // the caller's initial value is used.
            if (convertedSize == default(double) && memoryUnit == MemoryUnitInBytes.MB)
            {
                convertedSize = Math.Round(SharedFunctions.ConvertFileSizeFromBytes(sizeInBytes, MemoryUnitInBytes.KB), 2);
                unit = "KB";
            }

            return convertedSize;
        }
    }
}
