/*
 * Appraisal rating scale whose members use short abbreviations, while EnumValueData holds the full
 * display Name.
 */
using System;
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// Enum for CrewAppraisalRating
    /// </summary>
    public enum CrewAppraisalRating
    {
        /// <summary>
        /// KeyValue runs one above the numeric value: HEF is 0 but carries "1", and SIR is 3 and
        /// carries "4".
        /// </summary>
        [EnumValueData(Name = "Highly Efficient", KeyValue = "1")]
        HEF = 0,
        [EnumValueData(Name = "Efficient", KeyValue = "2")]
        EFF = 1,
        [EnumValueData(Name = "Improvement Required", KeyValue = "3")]
        IMP = 2,
        [EnumValueData(Name = "Significant Improvement Required", KeyValue = "4")]
        SIR = 3
    }
}
