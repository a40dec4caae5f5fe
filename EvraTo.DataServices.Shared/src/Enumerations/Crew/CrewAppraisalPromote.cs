/*
 * Yes/No promotion choice for an appraisal, each tagged with a display Name and a KeyValue code.
 */
using System;
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// Enum for Crew Promotion.
    /// </summary>
    public enum CrewAppraisalPromote
    {
        /// <summary>
        /// Yes is 0, so an unset field of this type holds Yes.
        /// </summary>
        [EnumValueData(Name = "Yes", KeyValue = "GLAS00000001")]
        Yes = 0,
        [EnumValueData(Name = "No", KeyValue = "GLAS00000002")]
        No = 1,
    }
}
