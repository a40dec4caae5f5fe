/*
 * Describes one e-permit linked to a work planning job: its ids, permit number, form name and
 * version, status with color, validity dates, report date and reporter, work location and the
 * authorities attached to it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.WorkPlanning
{
    [DataContract]
    public class LinkedWorkPlanningEPermitResponse
    {
        [DataMember]
        public string ParentEpmId { get; set; }
        [DataMember]
        public string EphId { get; set; }
        [DataMember]
        public string MlaIdStatus { get; set; }
        [DataMember]
        public string PermitNo { get; set; }
        [DataMember]
        public string StatusColor { get; set; }
        [DataMember]
        public string StatusName { get; set; }
        [DataMember]
        public string EpmId { get; set; }
        [DataMember]
        public string FormName { get; set; }
        /// <summary>
        /// PermitFromDate, PermitToDate and ReportDate are DateTime?, so each may be null.
        /// </summary>
        [DataMember]
        public DateTime? PermitFromDate { get; set; }
        [DataMember]
        public DateTime? PermitToDate { get; set; }
        [DataMember]
        public DateTime? ReportDate { get; set; }
        [DataMember]
        public string ReportedBy { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VlkIdAttribute { get; set; }
        [DataMember]
        public string WorkLocationName { get; set; }
        [DataMember]
        public string Version { get; set; }
        /// <summary>
        /// Authorities holds WorkPlanningAuthorityDetail items and stays null when the payload
        /// omits it.
        /// </summary>
        [DataMember]
        public List<WorkPlanningAuthorityDetail> Authorities { get; set; }
        [DataMember]
        public string VmaId { get; set; }
    }
}
