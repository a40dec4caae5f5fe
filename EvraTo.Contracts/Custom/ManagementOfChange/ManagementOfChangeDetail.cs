/*
 * Holds the full record of one change, keyed by ModId and VesselId. It carries the name, reasons
 * and details of the change; category, type, priority, impact and planned-for values, each as an
 * Id plus a description; the cost estimate; dates; off-hire data; parent and previous record
 * links; status; and counts of linked defects, JSAs, requisitions and work orders. Its lists nest
 * the attribute values, approvers and stakeholders, hierarchy mappings and the task breakdown
 * tree, so one instance carries the whole record. Every list is null until assigned.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.Common;

namespace EvraTo.Contracts.Custom.ManagementOfChange
{
    [DataContract]
    public class ManagementOfChangeDetail
    {
        [DataMember]
        public List<MOCAttributeDetail> AttributeDetail { get; set; }
        [DataMember]
        public List<MOCApproverStakeholderDetail> ApproverStakeholderDetail { get; set; }
        /// <summary>
        /// Nullable, so null, true and false are all distinct; IsOffHireRequired works the same
        /// way.
        /// </summary>
        [DataMember]
        public bool? BudgetInPlace { get; set; }
        [DataMember]
        public string Category { get; set; }
        [DataMember]
        public string CategoryId { get; set; }
        [DataMember]
        public string ClosedRemark { get; set; }
        [DataMember]
        public string DetailsOfChange { get; set; }
        /// <summary>
        /// The estimate is a string, with its currency in EstCostCurr, so no numeric format is
        /// imposed here.
        /// </summary>
        [DataMember]
        public string EstCost { get; set; }
        [DataMember]
        public string EstCostCurr { get; set; }
        [DataMember]
        public DateTime? EstimatedEndDate { get; set; }
        /// <summary>
        /// HierarchyExplorerMappingDetail comes from EvraTo.Contracts.Custom.Common.
        /// </summary>
        [DataMember]
        public List<HierarchyExplorerMappingDetail> HierarchyExplorerMapping { get; set; }
        [DataMember]
        public string ImpactId { get; set; }
        [DataMember]
        public string InitiatedBy { get; set; }
        /// <summary>
        /// IsCopyRA and IsTemporary are plain bools and read false when unset.
        /// </summary>
        [DataMember]
        public bool IsCopyRA { get; set; }
        [DataMember]
        public bool? IsOffHireRequired { get; set; }
        [DataMember]
        public bool IsTemporary { get; set; }
        /// <summary>
        /// The four linked counts are plain ints and read 0 when not supplied.
        /// </summary>
        [DataMember]
        public int LinkedDefectCount { get; set; }
        [DataMember]
        public int LinkedJSACount { get; set; }
        [DataMember]
        public int LinkedRequisitionCount { get; set; }
        [DataMember]
        public int LinkedWorkOrderCount { get; set; }
        [DataMember]
        public string MoaIdType { get; set; }
        [DataMember]
        public string MocImpactDescription { get; set; }
        [DataMember]
        public string ModId { get; set; }
        [DataMember]
        public string NameOfChange { get; set; }
        [DataMember]
        public DateTime? NextReviewDate { get; set; }
        [DataMember]
        public string ObjectOfChange { get; set; }
        /// <summary>
        /// A nullable int kept alongside OffHirePeriodId and OffHirePeriodDescription; nothing here
        /// keeps the three consistent.
        /// </summary>
        [DataMember]
        public int? OffHirePeriod { get; set; }
        [DataMember]
        public string OffHirePeriodDescription { get; set; }
        [DataMember]
        public string OffHirePeriodId { get; set; }
        [DataMember]
        public string OfficeUserId { get; set; }
        [DataMember]
        public string OfficeUserName { get; set; }
        [DataMember]
        public string OtherUserName { get; set; }
        [DataMember]
        public string ParentMocOriginator { get; set; }
        /// <summary>
        /// Nullable, unlike ReferenceNumber, so it can be null while ReferenceNumber reads 0 when
        /// unset.
        /// </summary>
        [DataMember]
        public int? ParentMocReferenceNumber { get; set; }
        /// <summary>
        /// ParentModId and PreviousModId are plain string keys; nothing here checks that they refer
        /// to existing records.
        /// </summary>
        [DataMember]
        public string ParentModId { get; set; }
        [DataMember]
        public string PlannedForDescription { get; set; }
        [DataMember]
        public string PlannedForId { get; set; }
        [DataMember]
        public string PreviousModId { get; set; }
        [DataMember]
        public string PriorityDescription { get; set; }
        [DataMember]
        public string PriorityId { get; set; }
        [DataMember]
        public DateTime? ProposedStartDate { get; set; }
        /// <summary>
        /// Reason, ReasonForChange and ReasonForReOpen are separate text members.
        /// </summary>
        [DataMember]
        public string Reason { get; set; }
        [DataMember]
        public string ReasonForChange { get; set; }
        [DataMember]
        public string ReasonForReOpen { get; set; }
        [DataMember]
        public int ReferenceNumber { get; set; }
        [DataMember]
        public DateTime? RequestDate { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string UpdatedSite { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        /// <summary>
        /// The top level of the task tree; each MOCTaskBreakDownDetail can nest further tasks in
        /// ChildDetail.
        /// </summary>
        [DataMember]
        public List<MOCTaskBreakDownDetail> TaskBreakdownList { get; set; }
    }
}
