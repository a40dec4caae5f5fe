/*
 * Summary view of one illness record. It holds ids and dates, classification, creator, master and
 * safety officer names, and investigator data. Comment fields come with their own dates, alongside
 * linked Mmr data and parent and report ids.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class IllnessReportSummary
    {
        [DataMember]
        public string ImrId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// All dates here are nullable, so any missing date stays null instead of becoming
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? ReportDate { get; set; }
        [DataMember]
        public DateTime? UpdatedDate { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public DateTime? AccidentDateTime { get; set; }
        [DataMember]
        public string SafetyOfficer { get; set; }
        /// <summary>
        /// The classification comes as an id plus a text, and investigator data is split into name,
        /// rank and rank name.
        /// </summary>
        [DataMember]
        public string ClassificationId { get; set; }
        [DataMember]
        public string Classification { get; set; }
        [DataMember]
        public string MasterName { get; set; }
        [DataMember]
        public string ShipRefNo { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string InvestigateName { get; set; }
        [DataMember]
        public string InvestigateRank { get; set; }
        [DataMember]
        public string InvestigateRankName { get; set; }
        [DataMember]
        public DateTime? InvestigateDate { get; set; }
        [DataMember]
        public DateTime? ClosedDate { get; set; }
        /// <summary>
        /// Comment text and its date are separate members: MsqComments goes with MsqCommentDate,
        /// and FleetManagerComments with FleetManagerCommentDate.
        /// </summary>
        [DataMember]
        public string MsqComments { get; set; }
        [DataMember]
        public string FleetManagerComments { get; set; }
        [DataMember]
        public string ReportTypeId { get; set; }
        [DataMember]
        public DateTime? MsqCommentDate { get; set; }
        [DataMember]
        public DateTime? FleetManagerCommentDate { get; set; }
        [DataMember]
        public string MmrId { get; set; }
        [DataMember]
        public string MmrRefNo { get; set; }
        [DataMember]
        public string MmrType { get; set; }
        [DataMember]
        public string ActualSeverityId { get; set; }
        [DataMember]
        public string ParentReportId { get; set; }
        [DataMember]
        public string ReportTitle { get; set; }
        [DataMember]
        public DateTime? CreatedDate { get; set; }
        [DataMember]
        public string ImrMSQ { get; set; }
        [DataMember]
        public string ImrFleetManager { get; set; }
        /// <summary>
        /// ReportID keeps a capital D where ImrId and ParentReportId do not. Serialized names
        /// follow property names, so the sender must use the same spelling.
        /// </summary>
        [DataMember]
        public string ReportID { get; set; }
    }
}
