/*
 * Office review note on a risk assessment, recorded with RaaId, RavId, VesId, updater, description
 * and update date.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Risk_Assessment
{
    [DataContract]
    public class RiskAssessmentOfficeReview
    {
        [DataMember]
        public string RaaId { get; set; }
        [DataMember]
        public string RavId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public string Description { get; set; }
        /// <summary>
        /// This date is non-nullable, so a missing date becomes DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime UpdatedDate { get; set; }
    }
}
