/*
 * One comment on an appraisal, keyed by CadId and linked by CahId, with the commenting crew
 * member's name and rank carried as plain fields alongside.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.AppraisalManagement
{
    [DataContract]
    public class CrewAppraisalComment
    {
        [DataMember]
        public string CadId { get; set; }
        [DataMember]
        public string CahId { get; set; }
        [DataMember]
        public string ActId { get; set; }
        [DataMember]
        public string Description { get; set; }
        /// <summary>
        /// Non-nullable, so a payload without it deserializes as false.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        /// <summary>
        /// A second crew id field kept apart from CrewId; nothing here sets one from the other.
        /// </summary>
        [DataMember]
        public string CrewIdTemp { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string RnkId { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public int? SequenceNumber { get; set; }
    }
}
