/*
 * One mid-term review entry for a reviewee on a vessel, keyed by CmrId, with notes and an optional
 * date.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.AppraisalManagement
{
    [DataContract]
    public class CrewMidTermReviewRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string CmrId { get; set; }
        [DataMember]
        public string SetIdReviewee { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public DateTime? ReviewDate { get; set; }
        /// <summary>
        /// Defaults to false when omitted.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
