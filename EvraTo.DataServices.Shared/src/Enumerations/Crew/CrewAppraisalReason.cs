/*
 * Reasons an appraisal is raised, numbered 0 to 4, each tagged with a display Name and a KeyValue
 * code.
 */
using System;
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// Crew Appraisal Reason Enum.
    /// </summary>
    public enum CrewAppraisalReason
    {
        /// <summary>
        /// KeyValue codes follow the numeric order: value 0 carries GLAS00000001 and value 4
        /// carries GLAS00000005.
        /// </summary>
        [EnumValueData(Name = "Midway through contract", KeyValue = "GLAS00000001")]
        MidwayThroughContract = 0,
        [EnumValueData(Name = "Appraiser leaving vessel", KeyValue = "GLAS00000002")]
        AppraiserLeavingVessel =1,
        [EnumValueData(Name = "Person Signing Off vessel", KeyValue = "GLAS00000003")]
        PersonSigningOffVessel = 2,
        [EnumValueData(Name = "Special Report", KeyValue = "GLAS00000004")]
        SpecialReport = 3,
        [EnumValueData(Name = "Resignation", KeyValue = "GLAS00000005")]
        Resignation = 4
    }
}
