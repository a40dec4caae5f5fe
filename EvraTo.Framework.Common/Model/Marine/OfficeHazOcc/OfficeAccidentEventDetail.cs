/*
 * Describes the event details of one office accident record on a vessel, keyed by ImrId. It holds
 * dates, lookup ids for accident type, body area, injury, duty and pax status, the area supervisor
 * and the person it was reported to, and free-text action and comments. The dates and
 * UserTimeWithCompany are nullable, while the two spectacle flags read false when absent.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.OfficeHazOcc
{
    [DataContract]
    public class OfficeAccidentEventDetail
    {
        [DataMember]
        public DateTime? AccidentDate { get; set; }
        [DataMember]
        public string AccidentTypeId { get; set; }
        [DataMember]
        public string AreaSupervisorName { get; set; }
        [DataMember]
        public string AreaSupervisorRoleId { get; set; }
        [DataMember]
        public string AreaSupervisorRoleName { get; set; }
        [DataMember]
        public string AreaSupervisorUserId { get; set; }
        [DataMember]
        public string BodyAreaAffectedId { get; set; }
        [DataMember]
        public string Comments { get; set; }
        [DataMember]
        public string DutyStatusId { get; set; }
        [DataMember]
        public bool HasSpectacle { get; set; }
        [DataMember]
        public string ImmediateActionTaken { get; set; }
        [DataMember]
        public string ImrId { get; set; }
        [DataMember]
        public string InjuryTypeId { get; set; }
        [DataMember]
        public string Occupation { get; set; }
        [DataMember]
        public string PaxStatusId { get; set; }
        [DataMember]
        public DateTime? ReportedDate { get; set; }
        [DataMember]
        public string ReportedToName { get; set; }
        [DataMember]
        public string ReportedToUserId { get; set; }
        /// <summary>
        /// HasSpectacle and SpectaclesWorn are separate flags, and nothing here ties one to the
        /// other.
        /// </summary>
        [DataMember]
        public bool SpectaclesWorn { get; set; }
        /// <summary>
        /// TimeWithCompany is text and UserTimeWithCompany is a nullable decimal; neither is
        /// computed from the other.
        /// </summary>
        [DataMember]
        public string TimeWithCompany { get; set; }
        [DataMember]
        public decimal? UserTimeWithCompany { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
