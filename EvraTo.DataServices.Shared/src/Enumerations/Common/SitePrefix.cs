/*
 * Maps office and vessel sites to one-letter prefixes, which serve as both Name and KeyValue.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Common
{
    public enum SitePrefix
    {
        [EnumValueData(Name = "O", KeyValue = "O")]
        Office,

        [EnumValueData(Name = "V", KeyValue = "V")]
        Vessel,
        /// <summary>
        /// OFFICE and VESSEL have the values 2 and 3, so they are distinct members, not aliases of
        /// Office and Vessel. Neither has an attribute.
        /// </summary>
        OFFICE = 2,
        VESSEL = 3,
    }
}
