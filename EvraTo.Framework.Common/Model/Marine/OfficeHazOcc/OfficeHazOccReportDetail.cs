/*
 * Full header of one office report. It holds the vessel and location, classification, type and
 * status, and the creating user. It also carries the fleet manager's and Msq comments with their
 * dates and display names, and the parent report link.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.OfficeHazOcc
{
    [DataContract]
    public class OfficeHazOccReportDetail
    {
        /// <summary>
        /// Ashore and Daylight are nullable, so null stays distinct from a recorded false.
        /// </summary>
        [DataMember]
        public bool? Ashore { get; set; }
        [DataMember]
        public string ClassificationId { get; set; }
        [DataMember]
        public DateTime? CloseDate { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public string CreatedByName { get; set; }
        [DataMember]
        public DateTime? CreatedOn { get; set; }
        [DataMember]
        public bool? Daylight { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string FleetManDisplayName { get; set; }
        [DataMember]
        public string FleetManager { get; set; }
        [DataMember]
        public string FleetManagerComments { get; set; }
        [DataMember]
        public DateTime? FleetManagerDate { get; set; }
        [DataMember]
        public string ImrId { get; set; }
        [DataMember]
        public string IncAct { get; set; }
        /// <summary>
        /// IncidentDate, ReportDate and UpdatedOn are non-nullable and become DateTime.MinValue
        /// when absent. CloseDate, CreatedOn and the review dates are nullable.
        /// </summary>
        [DataMember]
        public DateTime IncidentDate { get; set; }
        [DataMember]
        public string InvestigateRoleId { get; set; }
        [DataMember]
        public string LocationId { get; set; }
        [DataMember]
        public string Msq { get; set; }
        [DataMember]
        public string MsqComments { get; set; }
        [DataMember]
        public DateTime? MsqDate { get; set; }
        /// <summary>
        /// MsqdisplayName keeps its lower-case d, because no DataMember Name is set and fixing the
        /// casing would rename the serialized member.
        /// </summary>
        [DataMember]
        public string MsqdisplayName { get; set; }
        [DataMember]
        public string ParentReportId { get; set; }
        /// <summary>
        /// PotentialSeverity holds text while SeverityId holds an id; the two are stored
        /// independently.
        /// </summary>
        [DataMember]
        public string PotentialSeverity { get; set; }
        [DataMember]
        public DateTime ReportDate { get; set; }
        [DataMember]
        public string ReportStatusId { get; set; }
        [DataMember]
        public string ReportTypeDescription { get; set; }
        [DataMember]
        public string ReportTypeId { get; set; }
        [DataMember]
        public string SeverityId { get; set; }
        [DataMember]
        public string ShipRefNo { get; set; }
        [DataMember]
        public DateTime UpdatedOn { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
