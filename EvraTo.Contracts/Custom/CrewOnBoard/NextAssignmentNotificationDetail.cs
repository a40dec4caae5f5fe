/*
 * Describes one next assignment notification with crew name, nationality, expiry date, status and
 * rejection details, and nests an assignment detail object.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Crew;

namespace EvraTo.Contracts.Custom.CrewOnBoard
{
    [DataContract]
    public class NextAssignmentNotificationDetail
    {
        [DataMember]
        public string AsnId { get; set; }
        /// <summary>
        /// AssignmentDetail is of a type with no data members, so it carries nothing beyond being
        /// present or null.
        /// </summary>
        [DataMember]
        public NANAssignmentDetail AssignmentDetail { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public DateTime? CrewNanExpiryDate { get; set; }
        [DataMember]
        public string Detail { get; set; }
        [DataMember]
        public string NationalityCode { get; set; }
        [DataMember]
        public string RejectReasonDescription { get; set; }
        [DataMember]
        public string RejectReasonId { get; set; }
        [DataMember]
        public string RejectionNote { get; set; }
        /// <summary>
        /// Status is a nullable CrewLOIStatus from the shared crew enumerations.
        /// </summary>
        [DataMember]
        public CrewLOIStatus? Status { get; set; }
    }
}
