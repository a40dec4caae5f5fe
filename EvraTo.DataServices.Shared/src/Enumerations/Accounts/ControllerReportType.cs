/*
 * Gives the issue stage of a controller report, from not issued through draft to final. KeyValue
 * holds the ordinal as a string.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
    public enum ControllerReportType
    {
        /// <summary>
        /// NotIssued is 0, so the default value of this enum means not issued.
        /// </summary>
        [EnumValueData(Name = "Not Issued", KeyValue = "0")]
        NotIssued = 0,
        [EnumValueData(Name = "Draft Issued", KeyValue = "1")]
        DraftIssued = 1,
        [EnumValueData(Name = "Final Issued", KeyValue = "2")]
        FinalIssued = 2,

    }
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
}
