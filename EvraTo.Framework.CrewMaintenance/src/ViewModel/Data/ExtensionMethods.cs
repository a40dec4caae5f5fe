/*
 * Extension helpers for the crew maintenance view models. They parse optional text into nullable
 * numbers or booleans and back, look up a default value by header id and vessel type, and copy a
 * default value detail. They also join the identifiers of selected lookups into a comma list. The
 * methods are independent and keep no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Data
{
    public static class ExtensionMethods
    {
        /// <summary>
        /// Blank text gives null; otherwise Convert parses with the current culture and throws on
        /// unparsable text, so "42" gives 42 for int. Convert.ToBoolean accepts only "true" or
        /// "false" in any case. Any struct type not listed here, such as long, gives null.
        /// </summary>
        public static T? ToValue<T>(this string value) where T : struct
        {
            if (string.IsNullOrWhiteSpace(value) || string.IsNullOrEmpty(value))
                return null;
            else if (typeof(T) == typeof(int))
                return (T?)(object)Convert.ToInt32(value);
            else if (typeof(T) == typeof(double))
                return (T?)(object)Convert.ToDouble(value);
            else if (typeof(T) == typeof(float))
                return (T?)(object)Convert.ToSingle(value);
            else if (typeof(T) == typeof(decimal))
                return (T?)(object)Convert.ToDecimal(value);
            else if (typeof(T) == typeof(bool))
                return (T?)(object)Convert.ToBoolean(value);

            return null;
        }

        public static string ToString<T>(this T? value) where T : struct
        {
            // A missing value gives null rather than an empty string.
            return value.HasValue ? value.Value.ToString() : null;
        }

        public static string GetValue(this List<RunOptimiserDefaultValueDetail> defaultValueDetails, string rvhId, string vesTypeCode)
        {
            if (defaultValueDetails == null || !defaultValueDetails.Any() || string.IsNullOrWhiteSpace(vesTypeCode) || string.IsNullOrEmpty(vesTypeCode))
                return null;

            // object.Equals treats two nulls as equal and compares strings ordinally, so a null
            // rvhId matches details whose RvhId is null. With duplicates the first entry in list
            // order wins, and no match gives null.
            var match = defaultValueDetails.FirstOrDefault( dfv => object.Equals(dfv.RvhId, rvhId) && object.Equals(dfv.VesTypeCode, vesTypeCode));
            return match?.Value;
        }

        public static RunOptimiserDefaultValueDetail GetClone(this RunOptimiserDefaultValueDetail dvfDetail)
        {
            // The four properties are copied into a new instance, and null input yields a new
            // empty detail instead of null.
            if (dvfDetail != null)
            {
                var clone = new RunOptimiserDefaultValueDetail()
                {
                    RvdId = dvfDetail.RvdId,
                    RvhId = dvfDetail.RvhId,
                    Value = dvfDetail.Value,
                    VesTypeCode = dvfDetail.VesTypeCode
                };

                return clone;
            }
            else
                return new RunOptimiserDefaultValueDetail();
        }

        public static string GetFormattedString(this List<LookupViewModel> lookups)
        {
            if (lookups != null && lookups.Any())
            {
                // Selected identifiers A and B build "A,B,", then TrimEnd strips every trailing
                // comma and space, giving "A,B". A selected null identifier adds only a comma, so
                // A then null gives "A,," and trims to "A".
                return lookups
                        .Any(lookup => lookup.IsSelected) ?
                            lookups.Where((EvraTo.Framework.Common.Module.ViewModelBase.LookupViewModel lookup) => lookup.IsSelected).Select(lookup => lookup.Identifier).Aggregate(string.Empty, (string value, string berth) => value + berth + ",").TrimEnd(", ".ToCharArray())
                            : string.Empty;
            }

            return string.Empty;
        }
    }
}
