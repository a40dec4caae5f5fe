/*
 * Crew Cal review outcomes, each tagged with a display Name and a KeyValue string.
 */
using System;
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// Enum for Crew Cal Status.
    /// </summary>
    public enum CrewCalStatus
    {
        [EnumValueData(Name = "Approve", KeyValue = "1")]
        CalStatusApproved = 0,

        [EnumValueData(Name = "Reject", KeyValue = "2")]
        CalStatusRejected = 1,

        /// <summary>
        /// KeyValue does not follow the numeric value: CalValidationRequired is 2 but carries "0",
        /// while CalStatusApproved is 0 and carries "1".
        /// </summary>
        [EnumValueData(Name = "ValidationRequired", KeyValue = "0")]
        CalValidationRequired = 2

    }
}
