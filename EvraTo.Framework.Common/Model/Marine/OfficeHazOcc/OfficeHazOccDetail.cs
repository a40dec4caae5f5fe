/*
 * Carries one office hazard-occurrence record together with details of the person it concerns
 * through DataContractSerializer. Only members marked DataMember are serialized, each under its
 * own property name, so renaming a property changes the wire format. Members without IsRequired
 * that are missing on input keep their type default.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.OfficeHazOcc
{
    [DataContract]
    public class OfficeHazOccDetail
    {
        [DataMember]
        public string ClassificationId { get; set; }
        [DataMember]
        public string Comments { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string ImrId { get; set; }
        /// <summary>
        /// IncidentDate, ReportDate and UpdatedDate are not nullable, so a record built or received
        /// without them holds DateTime.MinValue rather than null.
        /// </summary>
        [DataMember]
        public DateTime IncidentDate { get; set; }
        [DataMember]
        public DateTime ReportDate { get; set; }
        [DataMember]
        public string ReportTypeId { get; set; }
        [DataMember]
        public string SeverityId { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public DateTime UpdatedDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// Nullable so that an unanswered value (null) stays distinct from an explicit false.
        /// </summary>
        [DataMember]
        public bool? WorkRelated { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public string RoleId { get; set; }
        [DataMember]
        public DateTime? DateOfBirth { get; set; }
        [DataMember]
        public string UserId { get; set; }
        [DataMember]
        public string Nationality { get; set; }
        [DataMember]
        public string MaritalStatus { get; set; }
        [DataMember]
        public string Gender { get; set; }
        [DataMember]
        public string Address { get; set; }
        /// <summary>
        /// RoleName, UserForeName and UserSurName are separate strings next to RoleId and UserId;
        /// nothing here keeps the names consistent with those ids.
        /// </summary>
        [DataMember]
        public string RoleName { get; set; }
        [DataMember]
        public string UserForeName { get; set; }
        [DataMember]
        public string UserSurName { get; set; }
        [DataMember]
        public string RoleIdentifier { get; set; }
    }
}
