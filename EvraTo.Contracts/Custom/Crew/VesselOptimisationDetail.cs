/*
 * Holds a vessel's optimisation settings: whether optimisation and forward planning are enabled,
 * plus the relief rule template, combined experience template and experience matrix type ids.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class VesselOptimisationDetail
    {
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// Both enable flags are plain bools and default to false when omitted.
        /// </summary>
        [DataMember]
        public bool IsOptimsationEnabled { get; set; }
        [DataMember]
        public string ReliefRuleTemplateId { get; set; }
        [DataMember]
        public string CombinedExperienceTemplateId { get; set; }
        [DataMember]
        public string ExperienceMatrixTypeId { get; set; }
        [DataMember]
        public bool IsForwardPlanningEnabled { get; set; }
    }
}
