/*
 * Data contract for one dispensation on a crew member's document. It holds the document and its
 * expiry, vessel and sign-on date, status, crew names and rank, and who requested and approved it
 * and when. Waiver notes, process, type and creation date, an attachment count, and lock and
 * service flags complete it.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewMoDispensationDetail
    {
        [DataMember]
        public string DispensationId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string DocumentName { get; set; }
        [DataMember]
        public DateTime? ExpiryDate { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public DateTime? SignOnDate { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string ForeName { get; set; }
        [DataMember]
        public string Surname { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        /// <summary>
        /// Nullable, so null is distinct from not expired, and the value is supplied by the sender
        /// rather than computed from ExpiryDate here.
        /// </summary>
        [DataMember]
        public bool? IsExpired { get; set; }
        [DataMember]
        public string RequestedBy { get; set; }
        [DataMember]
        public DateTime? RequestedOn { get; set; }
        [DataMember]
        public string ApprovedBy { get; set; }
        [DataMember]
        public DateTime? ApprovedDate { get; set; }
        [DataMember]
        public bool IsCrewLock { get; set; }
        [DataMember]
        public string WaiverNotes { get; set; }
        [DataMember]
        public string WaiverProcess { get; set; }
        [DataMember]
        public string WaiverType { get; set; }
        [DataMember]
        public int? NoOfAttachments { get; set; }
        [DataMember]
        public DateTime? WaiverCreatedOn { get; set; }
        /// <summary>
        /// Non-nullable, so an omitted value reads as false.
        /// </summary>
        [DataMember]
        public bool IsServiceInactive { get; set; }
    }
}
