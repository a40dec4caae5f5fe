/*
 * Accident record for one person. It holds their personal details and role, the injury type and
 * affected body area, and the engagement, report and occurrence dates. It also carries links to
 * the report, its parent and related ids, and a flag for a person outside the office user list.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.OfficeHazOcc
{
    [DataContract]
    public class OfficeUserAccidentDetail
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string ImrId { get; set; }
        [DataMember]
        public string IdaId { get; set; }
        [DataMember]
        public string MedicalManagerId { get; set; }
        [DataMember]
        public string UserFirstName { get; set; }
        [DataMember]
        public string UserLastName { get; set; }
        [DataMember]
        public string RoleId { get; set; }
        [DataMember]
        public string RoleDescription { get; set; }
        [DataMember]
        public DateTime? DateOfBirth { get; set; }
        [DataMember]
        public string Nationality { get; set; }
        [DataMember]
        public string MaritalStatus { get; set; }
        [DataMember]
        public string Gender { get; set; }
        [DataMember]
        public string Address { get; set; }
        [DataMember]
        public string InjuryTypeId { get; set; }
        [DataMember]
        public string BodyAreaAffected { get; set; }
        [DataMember]
        public string CompressionBoardCode { get; set; }
        /// <summary>
        /// All three dates are nullable, so each may be absent independently of the others.
        /// </summary>
        [DataMember]
        public DateTime? EngagementDate { get; set; }
        [DataMember]
        public DateTime? ReportedDate { get; set; }
        /// <summary>
        /// OccurenceDate keeps its spelling, because the property name is the serialized member
        /// name.
        /// </summary>
        [DataMember]
        public DateTime? OccurenceDate { get; set; }
        [DataMember]
        public string ClassificationId { get; set; }
        [DataMember]
        public string ParentReportId { get; set; }
        [DataMember]
        public string IdpId { get; set; }
        [DataMember]
        public string UserId { get; set; }
        /// <summary>
        /// A plain bool, so a record sent without it reads as false.
        /// </summary>
        [DataMember]
        public bool NotInOfficeUserList { get; set; }
    }
}
