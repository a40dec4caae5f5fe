/*
 * Small conversion helpers: one parses text into a nullable number or bool, one turns a nullable
 * value back into text, and one looks up an optimiser default value by its two keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Crew;

namespace EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Data
{
    /// <summary>
    /// Contains common extension methods
    /// </summary>
    public static class ExtensionMethods
    {
        /// <summary>
        /// Blank or whitespace text gives null. Only int, double, float, decimal and bool are
        /// parsed, using Convert with the current culture. Any other T gives null. Text that does
        /// not parse, such as "abc" for int, throws rather than returning null.
        /// </summary>
        public static T? ToValue<T>(this string value) where T : struct
        {
            if (string.IsNullOrWhiteSpace(value) || string.IsNullOrEmpty(value))
            {
                return null;
            }

            if (typeof(T) == typeof(int))
            {
                return Convert.ToInt32(value) as T?;
            }

            if (typeof(T) == typeof(double))
            {
                return Convert.ToDouble(value) as T?;
            }

            if (typeof(T) == typeof(float))
            {
                return Convert.ToSingle(value) as T?;
            }

            if (typeof(T) == typeof(decimal))
            {
                return Convert.ToDecimal(value) as T?;
            }

            if (typeof(T) == typeof(bool))
            {
                return Convert.ToBoolean(value) as T?;
            }

            return null;
        }

        /// <summary>
        /// An empty nullable gives null rather than an empty string, so it mirrors ToValue.
        /// </summary>
        public static string ToString<T>(this T? value) where T : struct
        {
            return value.HasValue ? value.Value.ToString() : null;
        }

        /// <summary>
        /// Returns null for a null or empty list or a blank vesTypeCode, and also when nothing
        /// matches.
        /// </summary>
        public static string GetValue(this List<RunOptimiserDefaultValueDetail> defaultValueDetails, string rvhId, string vesTypeCode)
        {
            if (defaultValueDetails == null || defaultValueDetails.Any() == false || string.IsNullOrWhiteSpace(vesTypeCode) || string.IsNullOrEmpty(vesTypeCode))
                return null;
            // Both keys must match, compared with object.Equals, so a null rvhId matches only
            // entries whose RvhId is null. When several entries match, the first one in list order
            // wins.
            RunOptimiserDefaultValueDetail dfVal = defaultValueDetails.FirstOrDefault(dfv => Equals(dfv.RvhId, rvhId) && Equals(dfv.VesTypeCode, vesTypeCode));
            return dfVal != null ? dfVal.Value : null;
        }
    }

}
