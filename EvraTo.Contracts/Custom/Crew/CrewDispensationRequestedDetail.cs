/*
 * Data contract for a requested dispensation. It lists the crew member's names, PCN and
 * nationality with the linked service period, vessel and rank, plus the dispensation type, status
 * and request, approval and expiry details.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewDispensationRequestedDetail
    {
        [DataMember]
        public string DispensationId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string MiddleName { get; set; }
        [DataMember]
        public string Surname { get; set; }
        [DataMember]
        public string DispensationType { get; set; }
        [DataMember]
        public string DispensationName { get; set; }
        /// <summary>
        /// Status travels as an id string and a description string, with no check that they match.
        /// </summary>
        [DataMember]
        public string DispensationStatusId { get; set; }
        [DataMember]
        public string DispensationStatusDescription { get; set; }
        [DataMember]
        public string ServiceId { get; set; }
        [DataMember]
        public DateTime? ServiceStartDate { get; set; }
        [DataMember]
        public DateTime? ServiceEndDate { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        /// <summary>
        /// IsExpired is a nullable flag sent alongside ExpiryDate; the class does not derive one
        /// from the other.
        /// </summary>
        [DataMember]
        public bool? IsExpired { get; set; }
        [DataMember]
        public DateTime? ExpiryDate { get; set; }
        [DataMember]
        public string RequestedBy { get; set; }
        [DataMember]
        public DateTime? RequestedOn { get; set; }
        /// <summary>
        /// ApprovedBy and ApprovedByUserId are separate strings, so a name and an id can both be
        /// carried.
        /// </summary>
        [DataMember]
        public string ApprovedBy { get; set; }
        [DataMember]
        public DateTime? ApprovedOn { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public string CrewPCN { get; set; }
        [DataMember]
        public string Nationality { get; set; }
        [DataMember]
        public string ApprovedByUserId { get; set; }
        [DataMember]
        public DateTime? CreatedOn { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string WaiverProcess { get; set; }
        /// <summary>
        /// IsServiceInactive is nullable, matching CrewDispensationDetail, so null means no value
        /// was sent.
        /// </summary>
        [DataMember]
        public bool? IsServiceInactive { get; set; }
    }
}
