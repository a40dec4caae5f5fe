/*
 * Data contract for one planning overview row, wider than the pending-closure and statistic rows.
 * After the ten shared leading properties it adds vessel, status, port activity, interval,
 * priority, inspector and finding-count fields, plus six bool flags. The nullable dates stay null
 * when absent, while the ints and bools fall back to 0 and false, so a missing count reads the
 * same as a real zero.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class InspectionOverviewPlanningResponse
    {
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public int? DefaultInterval { get; set; }
        [DataMember]
        public string FromLocation { get; set; }
        [DataMember]
        public string InspectionType { get; set; }
        [DataMember]
        public DateTime? NextDueDate { get; set; }
        [DataMember]
        public DateTime? OccuredDate { get; set; }
        [DataMember]
        public string ToLocation { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string InspectionId { get; set; }
        [DataMember]
        public string InspectionTypeId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string InspectionStatus { get; set; }
        [DataMember]
        public DateTime? ManagementStartDate { get; set; }
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string ActivityPortName { get; set; }
        [DataMember]
        public DateTime? ActivityFromDate { get; set; }
        [DataMember]
        public string PpaId { get; set; }
        [DataMember]
        public string PortCountryCode { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public DateTime? InspectionClosedDate { get; set; }
        /// <summary>
        /// StatusShortCode and StatusDescription have the same names and types as on
        /// InspectionOverviewStatisticResponse.
        /// </summary>
        [DataMember]
        public string StatusShortCode { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string IntervalTypeId { get; set; }
        [DataMember]
        public string PriorityId { get; set; }
        /// <summary>
        /// The three Inspector strings also appear on InspectionOverviewStatisticResponse under the
        /// same names.
        /// </summary>
        [DataMember]
        public string InspectorName { get; set; }
        [DataMember]
        public string InspectorTitle { get; set; }
        [DataMember]
        public string InspectorDepartment { get; set; }
        /// <summary>
        /// IsAuditInspection and IsAudit are separate members. Each serializes under its own name,
        /// and the type sets no relation between them.
        /// </summary>
        [DataMember]
        public bool IsAuditInspection { get; set; }
        [DataMember]
        public bool IsInternal { get; set; }
        [DataMember]
        public bool IsAudit { get; set; }
        /// <summary>
        /// Unlike InspectionOverviewPendingClosureResponse, this type has no ClearedFindingCount.
        /// </summary>
        [DataMember]
        public int TotalFindingCount { get; set; }
        [DataMember]
        public int OutStandingFindingCount { get; set; }
        [DataMember]
        public int OverdueFindingCount { get; set; }
        /// <summary>
        /// The three IsInspectedBy flags are independent bools, and nothing in the type stops more
        /// than one of them being true.
        /// </summary>
        [DataMember]
        public bool IsInspectedByShipStaff { get; set; }
        [DataMember]
        public bool IsInspectedByOffice { get; set; }
        [DataMember]
        public bool IsInspectedByThirdParty { get; set; }
    }
}
