/*
 * Serializable record of one contact with a crew member: date, who made it, reason, remarks, who
 * added it and when, and string ids of a briefing, a debriefing and a service.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Crew
{
    [DataContract]
    public class CrewContactedDetail
    {
        [DataMember]
        public string CrewContactedId { get; set; }
        /// <summary>
        /// Nullable, so an omitted date stays null rather than DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? ContactedDate { get; set; }
        [DataMember]
        public string ContactedBy { get; set; }
        [DataMember]
        public string ContactedReason { get; set; }
        [DataMember]
        public string ContactedRemarks { get; set; }
        [DataMember]
        public DateTime? ContactedAddedOn { get; set; }
        [DataMember]
        public string ContactedAddedBy { get; set; }
        [DataMember]
        public string DeBriefingId { get; set; }
        [DataMember]
        public string BriefingId { get; set; }
        [DataMember]
        public string ServiceId { get; set; }
    }
}
