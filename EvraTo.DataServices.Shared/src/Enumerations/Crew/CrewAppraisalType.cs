/*
 * Appraisal source types; only Vessel and Superintendent carry a Name and KeyValue.
 */
using System;
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// Enum for Crew Appraisal Type
    /// </summary>
    public enum CrewAppraisalType
    {
        [EnumValueData(Name = "Vessel", KeyValue ="Vessel3")]
        Vessel =0,
        [EnumValueData(Name = "Superintendent", KeyValue = "Superintendent3")]
        Superintendent =1,
        /// <summary>
        /// Explicit values 2 and 3 continue the sequence without EnumValueData.
        /// </summary>
        OPA = 2,
        MSO = 3,
    }
}
