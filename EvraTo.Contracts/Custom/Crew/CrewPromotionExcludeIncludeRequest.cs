/*
 * Carries one request to include or exclude a crew member from a promotion, with a next assessment
 * date and remarks, as a serializable record.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewPromotionExcludeIncludeRequest
    {
        [DataMember]
        public string CrewPromotionId { get; set; }
        [DataMember]
        public DateTime? NextAssessmentDate { get; set; }
        [DataMember]
        public string ExcludedCrewRemarks { get; set; }
        /// <summary>
        /// Plain bool, so an unset value arrives as false.
        /// </summary>
        [DataMember]
        public bool CanIncludeCrew { get; set; }
    }
}
