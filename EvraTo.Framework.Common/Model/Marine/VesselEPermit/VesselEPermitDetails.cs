/*
 * Full state of one e-permit as a data contract: its section and crew lists, status and next step
 * ids, identifiers, permit number, report, permit and planning meeting dates, emergency protocol,
 * responsible and approving people and offices, and a linked JSA and job.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselEPermit
{
    [DataContract]
    public class VesselEPermitDetails
    {
        /// <summary>
        /// Both lists are null unless set; crew entries carry their own EphId and IsDeleted flag.
        /// </summary>
        [DataMember]
        public List<VesselEPermitSectionDetail> SectionList { get; set; }
        [DataMember]
        public List<VesselEPermitCrewDetails> CrewList { get; set; }
        [DataMember]
        public string MlaIdStatus { get; set; }
        [DataMember]
        public string MlaIdNextStep { get; set; }
        [DataMember]
        public string SsmId { get; set; }
        [DataMember]
        public string EphId { get; set; }
        [DataMember]
        public string EpmId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string PermitNo { get; set; }
        [DataMember]
        public DateTime? ReportDate { get; set; }
        /// <summary>
        /// Permit and planning meeting ranges are nullable pairs with no check that start precedes
        /// end.
        /// </summary>
        [DataMember]
        public DateTime? PermitStartDate { get; set; }
        [DataMember]
        public DateTime? PermitEndDate { get; set; }
        [DataMember]
        public DateTime? PlanningMeetingFromDate { get; set; }
        [DataMember]
        public DateTime? PlanningMeetingToDate { get; set; }
        [DataMember]
        public string PigId { get; set; }
        [DataMember]
        public string MlaIdEmergencyProtocol { get; set; }
        [DataMember]
        public string EmergencyProtocolDescription { get; set; }
        [DataMember]
        public string ResponsibleOfficeUserId { get; set; }
        /// <summary>
        /// Team leader and approver are each sent as a rank id plus a temporary crew id, and
        /// approval can also name an office and an office role.
        /// </summary>
        [DataMember]
        public string TeamLeaderCrewRankId { get; set; }
        [DataMember]
        public string TeamLeaderTempCrewId { get; set; }
        [DataMember]
        public string ApprovedByRankId { get; set; }
        [DataMember]
        public string ApprovedByTempCrewId { get; set; }
        [DataMember]
        public string ApprovedByOfficeId { get; set; }
        [DataMember]
        public string ApprovedByOfficeRoleId { get; set; }
        [DataMember]
        public string LinkedJsaId { get; set; }
        [DataMember]
        public string JsaName { get; set; }
        [DataMember]
        public string JobId { get; set; }
    }
}
