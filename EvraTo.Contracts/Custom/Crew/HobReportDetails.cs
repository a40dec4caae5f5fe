/*
 * Describes one HOB report as a data contract: its group, parent, status, name and description,
 * date range, creator and updater, active flag and the vessel ids it covers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class HobReportDetails
    {
        [DataMember]
        public string HobReportId { get; set; }
        [DataMember]
        public string HobGroupId { get; set; }
        [DataMember]
        public string ParentHrpId { get; set; }
        /// <summary>
        /// VesselIds has no initializer, so it is null until assigned and a caller must create the
        /// list before adding to it.
        /// </summary>
        [DataMember]
        public List<string> VesselIds { get; set; }
        [DataMember]
        public string HobReportStatusId { get; set; }
        [DataMember]
        public string HobReportStatusDesc { get; set; }
        [DataMember]
        public string HobGroupName { get; set; }
        [DataMember]
        public string HobReportCreatedById { get; set; }
        [DataMember]
        public string HobReportCreatedBy { get; set; }
        [DataMember]
        public string HobReportName { get; set; }
        [DataMember]
        public string HobReportDescription { get; set; }
        /// <summary>
        /// Both dates are nullable, and nothing here requires the start to precede the end.
        /// </summary>
        [DataMember]
        public DateTime? HobReportStartDate { get; set; }
        [DataMember]
        public DateTime? HobReportEndDate { get; set; }
        [DataMember]
        public string HobReportUpdatedById { get; set; }
        [DataMember]
        public string HobReportUpdatedBy { get; set; }
        [DataMember]
        public DateTime? HobReportUpdatedOn { get; set; }
        [DataMember]
        public bool IsHobReportActive { get; set; }
    }
}
