/*
 * Bundles a defect's detail: a DefectHeaderDetail, staff and specification lists, description, due
 * date, repair text, cost and period estimates, investigation text, off-hire data and several
 * requirement flags. Optional numbers and dates are nullable, and the bool flags default to false
 * when omitted.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DefectManager
{
    [DataContract]
    public class DefectDetail
    {
        /// <summary>
        /// A null header serializes as null. Consumers reach the header fields through this member,
        /// so they must check it first.
        /// </summary>
        [DataMember]
        public DefectHeaderDetail HeaderDetail { get; set; }
        [DataMember]
        public string DwcId { get; set; }
        /// <summary>
        /// Staff entries use DefectReportWorkOrderRank, the same element type as
        /// DefectReportWorkOrder.StaffRank.
        /// </summary>
        [DataMember]
        public List<DefectReportWorkOrderRank> StaffDetail { get; set; }
        [DataMember]
        public List<DefectSpecification> Specification { get; set; }
        [DataMember]
        public string COCStatusId { get; set; }
        [DataMember]
        public string DefectDescription { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public string RepairSpecification { get; set; }
        [DataMember]
        public string CurId { get; set; }
        [DataMember]
        public bool DispensationInPlace { get; set; }
        [DataMember]
        public decimal? EstimatedCost { get; set; }
        [DataMember]
        public int? EstimatedPeriod { get; set; }
        [DataMember]
        public string HotelDefectWorkOrderId { get; set; }
        [DataMember]
        public string ImpactId { get; set; }
        [DataMember]
        public string InvestigationAnalysis { get; set; }
        [DataMember]
        public string InvestigationConclusion { get; set; }
        /// <summary>
        /// These flags are non-nullable, so an omitted flag reads as false rather than unknown.
        /// </summary>
        [DataMember]
        public bool IsClassApprovalRequired { get; set; }
        [DataMember]
        public bool IsGasFree { get; set; }
        [DataMember]
        public bool IsJSARequired { get; set; }
        [DataMember]
        public bool IsMOCRequired { get; set; }
        [DataMember]
        public bool IsOffHire { get; set; }
        /// <summary>
        /// Hours and minutes are separate nullable ints, so either one can be null while the other
        /// is set.
        /// </summary>
        [DataMember]
        public int? OffHireHours { get; set; }
        [DataMember]
        public int? OffHireMins { get; set; }
        [DataMember]
        public string OffHirePeriodId { get; set; }
        [DataMember]
        public string PlkIdOffHireType { get; set; }
        [DataMember]
        public string YardGuaranteeNumber { get; set; }
        [DataMember]
        public string OffHireType { get; set; }
    }
}
