/*
 * Turns a byte count from a WPF binding into display text: a size rounded to two decimals followed
 * by a unit label. The memory unit comes from the converter parameter, and the code drops from MB
 * to KB when the MB figure rounds to zero.
 */
using System;
using System.Windows.Data;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data.Converter
{
    public class BytesToMemoryUnitConverter : IValueConverter
    {
        #region Methods
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double bytes = 0;
            // The parameter must be exactly a MemoryUnitInBytes value. A missing parameter or one
            // of any other type gives the fixed text "0 KB", whatever the bound value is.
            if (parameter != null && parameter.GetType() == typeof(MemoryUnitInBytes))
            {
                string unit = string.Empty;
                bytes = GetConvertedSize(System.Convert.ToDouble(value), (MemoryUnitInBytes)parameter, ref unit);
                // The unit is added to the format string as it is, so a unit left empty gives only
                // the number and a trailing space.
                return string.Format("{0} "+ unit, bytes);
            }
            else
                return "0 KB";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Sets the unit only for MB or KB. A zero KB result, or any other memory unit, leaves the
        /// unit as the caller passed it.
        /// </summary>
        public static double GetConvertedSize(double sizeInBytes, MemoryUnitInBytes memoryUnit, ref string unit)
        {
            double bytes = Math.Round(SharedFunctions.ConvertFileSizeFromBytes(sizeInBytes, memoryUnit), 2);
            if(bytes != 0 && memoryUnit == MemoryUnitInBytes.MB)
            {
                unit = "MB";
            }
            if (bytes != 0 && memoryUnit == MemoryUnitInBytes.KB)
            {
                unit = "KB";
            }
            // A size whose MB value rounds to 0.00 is worked out again in KB. That way a small
            // nonzero size shows as KB instead of "0 MB".
            if(bytes == 0 && memoryUnit == MemoryUnitInBytes.MB)
            {
                bytes = Math.Round(SharedFunctions.ConvertFileSizeFromBytes(sizeInBytes, MemoryUnitInBytes.KB), 2);
                unit = "KB";
            }
            return bytes;
        }
        #endregion Methods
    }
}
