/*
 * Serializable row of a defect work basket listing, holding identifiers, status, dates, counts,
 * off-hire time parts, risk and rating values, and decimal sort indexes. No member sets a name, so
 * each wire name is the property name, and renaming a property changes the payload. Every
 * value-typed member is nullable, so a row can omit any date, count or flag; strings are null when
 * absent.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DefectManager
{
    [DataContract]
    public class DefectWorkBasketResponse
    {
        [DataMember]
        public string DwoId { get; set; }
        [DataMember]
        public string DefectName { get; set; }
        [DataMember]
        public string DefectNumber { get; set; }
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public string Priority { get; set; }
        /// <summary>
        /// The counts are int?, so null and 0 remain different values.
        /// </summary>
        [DataMember]
        public int? RequisitionCount { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string Category { get; set; }
        /// <summary>
        /// The estimated, original, actual, requested and rescheduled dates are independent of each
        /// other. Any of them may be null, and none is derived from another here.
        /// </summary>
        [DataMember]
        public DateTime? EstimatedCompleteDate { get; set; }
        [DataMember]
        public DateTime? OriginalDueDate { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public DateTime? ActualCompleteDate { get; set; }
        [DataMember]
        public string GuaranteeClaimCode { get; set; }
        [DataMember]
        public bool? GuaranteeClaimRequired { get; set; }
        [DataMember]
        public bool? IsCritical { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string ProjectDescription { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string SiteTypeDescription { get; set; }
        [DataMember]
        public string YardGuaranteeClaimNumber { get; set; }
        [DataMember]
        public string DalIdCocStatus { get; set; }
        [DataMember]
        public bool? IsRiskAndSafetyRejected { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public bool? IncludeInDamageForm { get; set; }
        /// <summary>
        /// These keys are decimal?, so they compare numerically: 9 sorts before 10. Ordinal
        /// comparison of a string such as DefectNumber would put "10" before "9".
        /// </summary>
        [DataMember]
        public decimal? DefectNumberSortIndex { get; set; }
        [DataMember]
        public decimal? DamageNumberSortIndex { get; set; }
        [DataMember]
        public decimal? GuaranteeNumberSortIndex { get; set; }
        [DataMember]
        public int? RescheduleCount { get; set; }
        /// <summary>
        /// OffHireTime, OffHireTimeHours and OffHireTimeMinutes are three separate values. Nothing
        /// in this type derives one from the others or keeps them in step.
        /// </summary>
        [DataMember]
        public int? OffHireTime { get; set; }
        [DataMember]
        public DateTime? RequestedDueDate { get; set; }
        [DataMember]
        public DateTime? RescheduledDueDate { get; set; }
        [DataMember]
        public DateTime? PosStartDate { get; set; }
        [DataMember]
        public DateTime? PosEndDate { get; set; }
        [DataMember]
        public int? OffHireTimeHours { get; set; }
        [DataMember]
        public int? OffHireTimeMinutes { get; set; }
        [DataMember]
        public int? VoiRatingValue { get; set; }
        [DataMember]
        public DateTime? ReportedDate { get; set; }
        [DataMember]
        public int? MaxRiskFactor { get; set; }
        [DataMember]
        public bool? IsOffHireLinked { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string Responsibility { get; set; }
        [DataMember]
        public string CountryCode { get; set; }
        [DataMember]
        public string DalIdFlagStatus { get; set; }
        [DataMember]
        public string MaxRiskFactorRatId { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string DamageFormNumber { get; set; }
        [DataMember]
        public string OffHirePeriod { get; set; }
        [DataMember]
        public int? RelatedEquipmentSpareCount { get; set; }
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string HdwId { get; set; }
        [DataMember]
        public string HotelDefectStatus { get; set; }
        /// <summary>
        /// AllActionsCount and OpenActionsCount are independent. This type does not check that the
        /// open count is at most the total.
        /// </summary>
        [DataMember]
        public int? AllActionsCount { get; set; }
        [DataMember]
        public int? OpenActionsCount { get; set; }
        [DataMember]
        public string SiteTypeId { get; set; }
        [DataMember]
        public string DwcId { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string VoiRatingId { get; set; }
    }
}
