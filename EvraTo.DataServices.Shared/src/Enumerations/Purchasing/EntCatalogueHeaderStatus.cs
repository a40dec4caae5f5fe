/*
 * Gives catalogue header status choices, where each EnumValueData key is the member's integer
 * value written as a string.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Purchasing
{
    public enum EntCatalogueHeaderStatus
    {
        [EnumValueData(Name = "Active", KeyValue = "0")]
        Active,

        [EnumValueData(Name = "Inactive", KeyValue = "1")]
        InActive,

        /// <summary>
        /// Both is its own value 2, not a combination of Active (0) and InActive (1), since the
        /// enum is not a flags type.
        /// </summary>
        [EnumValueData(Name = "Both", KeyValue = "2")]
        Both,

        [EnumValueData(Name = "None", KeyValue = "3")]
        None,

    }
}
