/*
 * Approval states of an appraisal, each tagged with a display Name and a KeyValue string.
 */
using System;
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// Enum for Crew Appraisal Status
    /// </summary>
    public enum CrewAppraisalStatus
    {
        /// <summary>
        /// KeyValue is the numeric value plus one; for example, Disputed is 2 and carries "3".
        /// </summary>
        [EnumValueData(Name = "Awaiting", KeyValue = "1")]
        Awaiting = 0,
        [EnumValueData(Name = "Approved", KeyValue = "2")]
        Approved = 1,
        [EnumValueData(Name = "Disputed", KeyValue = "3")]
        Disputed = 2
    }
}
