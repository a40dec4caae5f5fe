/*
 * Holds one spare forecast row: the work order, component and job it belongs to, and the spare
 * part with its stock, order and allocation quantities. It also carries interval and due-date
 * data, status, maker, lead times, and risk, defect and work order flags. Most quantities are
 * nullable ints, so an unknown figure arrives as null rather than 0.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.SpareForecast
{
    [DataContract]
    public class SpareForecastSummaryDetail
    {
        [DataMember]
        public string PwoId { get; set; }
        [DataMember]
        public string PstId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string VivId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string JobName { get; set; }
        /// <summary>
        /// FromRangeDueDate and ToRangeDueDate are nullable dates separate from DueDate, and any of
        /// the three may be null.
        /// </summary>
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public string JobTypeId { get; set; }
        [DataMember]
        public string JobType { get; set; }
        [DataMember]
        public string JobTypeShortCode { get; set; }
        /// <summary>
        /// Interval is a string, while IntervalFromValue and IntervalValue carry the numbers as
        /// nullable ints.
        /// </summary>
        [DataMember]
        public string Interval { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        /// <summary>
        /// IsPartCritical and IsCritical are two separate flags, and both default to false.
        /// </summary>
        [DataMember]
        public bool IsPartCritical { get; set; }
        [DataMember]
        public int? RequiredQuantity { get; set; }
        /// <summary>
        /// ROB, RequiredQuantity, TechnicalMin and OperationalMin are all nullable. In C#, a lifted
        /// comparison such as ROB &lt; TechnicalMin with ROB 3 and TechnicalMin null is false, so a
        /// missing figure never counts as below.
        /// </summary>
        [DataMember]
        public int? ROB { get; set; }
        /// <summary>
        /// A nullable decimal, so a cost such as 12.35 is held in base ten without binary rounding,
        /// and an unset cost is null.
        /// </summary>
        [DataMember]
        public decimal? UnitCost { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string IntervalTypeId { get; set; }
        [DataMember]
        public int? IntervalFromValue { get; set; }
        [DataMember]
        public int? IntervalValue { get; set; }
        [DataMember]
        public string IntervalType { get; set; }
        [DataMember]
        public string IntervalTypeShortCode { get; set; }
        [DataMember]
        public DateTime? FromRangeDueDate { get; set; }
        [DataMember]
        public DateTime? ToRangeDueDate { get; set; }
        [DataMember]
        public string PtrParentId { get; set; }
        [DataMember]
        public string ComponentMakerId { get; set; }
        [DataMember]
        public string ComponentMaker { get; set; }
        [DataMember]
        public int? PendingOrdersQuantity { get; set; }
        [DataMember]
        public bool IsCritical { get; set; }
        [DataMember]
        public string DueDateIntervalTypeId { get; set; }
        [DataMember]
        public string JobIntervalTypeId { get; set; }
        [DataMember]
        public string WorkOrderIndicationId { get; set; }
        [DataMember]
        public int? TotalAllocatedQuantity { get; set; }
        [DataMember]
        public int? QuantityAllocatedToJob { get; set; }
        [DataMember]
        public string WbdId { get; set; }
        [DataMember]
        public string WidId { get; set; }
        [DataMember]
        public string AllocationSourceTypeId { get; set; }
        [DataMember]
        public string AllocationSourceType { get; set; }
        [DataMember]
        public int? BurnRate { get; set; }
        [DataMember]
        public int? TechnicalMin { get; set; }
        [DataMember]
        public int? OperationalMin { get; set; }
        [DataMember]
        public int? LeadTime { get; set; }
        [DataMember]
        public bool IsJobAtRisk { get; set; }
        [DataMember]
        public int? AverageLeadTime { get; set; }
        [DataMember]
        public int? ReorderQuantity { get; set; }
        [DataMember]
        public string ReorderRemarks { get; set; }
        /// <summary>
        /// A plain int, unlike most other quantities here, so it arrives as 0 rather than null when
        /// unset.
        /// </summary>
        [DataMember]
        public int TotalRequestedQuantity { get; set; }
        [DataMember]
        public string PurchaseBasketPtrId { get; set; }
        /// <summary>
        /// IsDefect and IsWorkOrder are independent bools; nothing in this type stops both being
        /// true or both being false.
        /// </summary>
        [DataMember]
        public bool IsDefect { get; set; }
        [DataMember]
        public bool IsWorkOrder { get; set; }
    }
}
