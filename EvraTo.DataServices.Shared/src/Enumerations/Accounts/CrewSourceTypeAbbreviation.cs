/*
 * Marks which crew source a record came from. The first three members carry a key through
 * EnumValueData; the last two carry only a number.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
    /// <summary>
    /// The key is a CRW prefix with a one letter source suffix.
    /// </summary>
    public enum CrewSourceTypeAbbreviation
    {
        [EnumValueData(Name = "Crew Allotment", KeyValue = "CRW-A")]
        CrewAllotment = 0,
        [EnumValueData(Name = "Crew Payroll", KeyValue = "CRW-P")]
        CrewPayroll = 1,
        [EnumValueData(Name = "Crew Fund Request", KeyValue = "CRW-F")]
        CrewFundRequest = 2,
        /// <summary>
        /// Crew and the member after it have no EnumValueData, so no CRW key exists for them.
        /// </summary>
        Crew = 3,
        PositionTimePlanAllotmentReference = 4,
    }
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
}
