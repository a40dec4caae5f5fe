/*
 * Data contract describing one drill or campaign definition. It carries the category as an enum
 * plus names, and the group, type and status with their deleted flags. It also holds title,
 * description, interval, due date, responsibility, the last update, the mapping flags and vessel
 * counts.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.DrillCampaign
{
    [DataContract]
    public class DrillCampaignMaintainerDetail
    {
        [DataMember]
        public string DcdId { get; set; }
        /// <summary>
        /// A nullable DrillCampaignCategory enum, while CategoryName carries text. Null means no
        /// enum value was supplied.
        /// </summary>
        [DataMember]
        public DrillCampaignCategory? Category { get; set; }
        [DataMember]
        public string GroupName { get; set; }
        /// <summary>
        /// Each deleted flag sits beside the group, type or category name it refers to.
        /// </summary>
        [DataMember]
        public bool IsGroupDeleted { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public string RecommendedInterval { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public int? IntervalValue { get; set; }
        [DataMember]
        public string IntervalType { get; set; }
        [DataMember]
        public string IntervalDescription { get; set; }
        [DataMember]
        public string RefNo { get; set; }
        /// <summary>
        /// Non-nullable, unlike DueDate, so an unset value arrives as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime UpdatedOn { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public bool IsCritical { get; set; }
        /// <summary>
        /// IsStanding and IsActive are nullable while IsCritical is not, so only the first two can
        /// be unset.
        /// </summary>
        [DataMember]
        public bool? IsStanding { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        /// <summary>
        /// IsMappedVesselType and IsMappedVessel are separate flags, so both can be true at once.
        /// </summary>
        [DataMember]
        public bool IsMappedVesselType { get; set; }
        [DataMember]
        public bool IsMappedVessel { get; set; }
        [DataMember]
        public bool? IsActive { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string StatusName { get; set; }
        [DataMember]
        public string StatusCode { get; set; }
        [DataMember]
        public string TypeId { get; set; }
        [DataMember]
        public string TypeName { get; set; }
        [DataMember]
        public bool IsTypeDeleted { get; set; }
        [DataMember]
        public string CategoryName { get; set; }
        [DataMember]
        public bool IsCategoryDeleted { get; set; }
        /// <summary>
        /// Both vessel counts are plain ints that default to zero when omitted.
        /// </summary>
        [DataMember]
        public int TotalVesselCount { get; set; }
        [DataMember]
        public int TotalReportedVesselCount { get; set; }
        [DataMember]
        public string ResponsibleRankId { get; set; }
        [DataMember]
        public string Responsibility { get; set; }
        [DataMember]
        public string ResponsibilityShortCode { get; set; }
    }
}
