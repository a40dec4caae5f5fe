/*
 * Data contract for one drill or campaign history entry on a vessel. It covers the schedule
 * interval, due and completed dates, status, result, responsibility, linked component, reporter,
 * and a time range with total hours.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DrillCampaign
{
    [DataContract]
    public class DrillCampaignHistoryDetail
    {
        [DataMember]
        public string CategoryName { get; set; }
        [DataMember]
        public string GroupId { get; set; }
        [DataMember]
        public string VdhId { get; set; }
        [DataMember]
        public string VdcId { get; set; }
        /// <summary>
        /// The completed and due dates are both nullable, so an entry may have neither set.
        /// </summary>
        [DataMember]
        public DateTime? CompletedDate { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        /// <summary>
        /// IntervalValue pairs with IntervalType, IntervalTypeShortCode and IntervalTypeCode, which
        /// are three string forms of the interval type.
        /// </summary>
        [DataMember]
        public int? IntervalValue { get; set; }
        [DataMember]
        public string IntervalType { get; set; }
        [DataMember]
        public string IntervalTypeShortCode { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string ResponsibilityDesc { get; set; }
        /// <summary>
        /// IsCritical, HasAttachedment and IsReportDoneCompleted are plain bools that default to
        /// false when omitted.
        /// </summary>
        [DataMember]
        public bool IsCritical { get; set; }
        [DataMember]
        public string GroupName { get; set; }
        [DataMember]
        public bool HasAttachedment { get; set; }
        [DataMember]
        public string IntervalTypeCode { get; set; }
        [DataMember]
        public string CategoryId { get; set; }
        [DataMember]
        public string TypeName { get; set; }
        [DataMember]
        public string Purpose { get; set; }
        [DataMember]
        public bool IsReportDoneCompleted { get; set; }
        [DataMember]
        public string RefrenceNumber { get; set; }
        /// <summary>
        /// Status is carried three ways: as an id, a short code and a description.
        /// </summary>
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string SubCategory { get; set; }
        [DataMember]
        public string VmaId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string DclIdResult { get; set; }
        [DataMember]
        public string Result { get; set; }
        [DataMember]
        public string ReportedBy { get; set; }
        [DataMember]
        public string DcdId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// FromDate and ToDate are independent nullable values, and no ordering between them is
        /// enforced in this type.
        /// </summary>
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        /// <summary>
        /// A decimal keeps fractional hours exact, for example 1.5 for ninety minutes; it is null
        /// when unset.
        /// </summary>
        [DataMember]
        public decimal? TotalHours { get; set; }
        /// <summary>
        /// Nullable bool, so unset, true and false are three distinct states.
        /// </summary>
        [DataMember]
        public bool? ConsiderPreviousDay { get; set; }
        [DataMember]
        public DateTime? DrillFromDate { get; set; }
        [DataMember]
        public string DclIdScheduleBasedOn { get; set; }
    }
}
