/*
 * Combines an assignment notification and its crew member in one record. It holds the terms (rate,
 * length and unit, joining date, expiry), the response state and reason, the target vessel, rank
 * and service, the crew member's names and nationality, and availability dates. Several ids sit
 * next to their display text, such as ServiceRankId with ServiceRankDescription and RejectReasonId
 * with RejectReasonDescription. JoiningDate and UpdatedOn are plain DateTime and read as
 * DateTime.MinValue when absent, while the other dates are nullable.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class CrewLOIDetail
    {
        /// <summary>
        /// Text, not a number, so it is passed on as sent with no parsing here.
        /// </summary>
        [DataMember]
        public string ContractRate { get; set; }
        [DataMember]
        public string AssignmentNotificationNotes { get; set; }
        [DataMember]
        public string AssignmentNotificationId { get; set; }
        [DataMember]
        public int ContractLength { get; set; }
        [DataMember]
        public string ContractLengthUnit { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public DateTime JoiningDate { get; set; }
        [DataMember]
        public DateTime? LOIExpiryDate { get; set; }
        [DataMember]
        public string RejectReasonId { get; set; }
        [DataMember]
        public DateTime? ResponseDate { get; set; }
        [DataMember]
        public string ResponseStatusId { get; set; }
        [DataMember]
        public DateTime? ServiceEndDate { get; set; }
        [DataMember]
        public string ServiceId { get; set; }
        [DataMember]
        public string ServiceRankId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string MiddleName { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public string CrewRankShortCode { get; set; }
        [DataMember]
        public DateTime UpdatedOn { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public string NationalityId { get; set; }
        [DataMember]
        public string NationalityDescription { get; set; }
        [DataMember]
        public DateTime? AvailableFrom { get; set; }
        [DataMember]
        public DateTime? PreferedOnboard { get; set; }
        [DataMember]
        public string ApiClientUserId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VesselType { get; set; }
        [DataMember]
        public string ServiceRankDescription { get; set; }
        [DataMember]
        public string RejectReasonDescription { get; set; }
        /// <summary>
        /// A nullable int carried independently of LOIExpiryDate. Nothing here computes one from
        /// the other.
        /// </summary>
        [DataMember]
        public int? NANExpiryDays { get; set; }
        [DataMember]
        public string SetExternalRecordId { get; set; }
    }
}
