/*
 * Serializable hotel defect work basket row: defect identity and description, cabin and component
 * location, assigned crew and rank, department, priority and status, due, raised and done dates,
 * frequency and do-not-disturb details, linked technical defect and requisition data, creator
 * details and a deleted flag. Each property is a DataMember and serializes under its own name.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.HDM
{
    [DataContract]
    public class HotelDefectWorkBasketResponse
    {
        [DataMember]
        public string DefectDescription { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public string EquipmentName { get; set; }
        [DataMember]
        public string HdwId { get; set; }
        [DataMember]
        public string CabinName { get; set; }
        /// <summary>
        /// The crew name is split into first, last and CrewMiddleName members, so consumers have to
        /// join them themselves.
        /// </summary>
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string HotelDefectNumber { get; set; }
        [DataMember]
        public string SiteTypeDescription { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string DepartmentId { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
        [DataMember]
        public string DepartmentShortCode { get; set; }
        [DataMember]
        public string PlannedFor { get; set; }
        [DataMember]
        public string PlannedForId { get; set; }
        [DataMember]
        public string Priority { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        [DataMember]
        public DateTime? WorkDoneDate { get; set; }
        [DataMember]
        public string HjbId { get; set; }
        [DataMember]
        public string JobIntervalTypeId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        /// <summary>
        /// RescheduleCount is nullable; a missing value stays null instead of 0.
        /// </summary>
        [DataMember]
        public int? RescheduleCount { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string SiteTypeId { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        /// <summary>
        /// As a decimal this sorts numerically, whereas ordinal comparison of HotelDefectNumber
        /// strings would put "10" before "9".
        /// </summary>
        [DataMember]
        public decimal? HotelDefectNumberSortIndex { get; set; }
        [DataMember]
        public string CabinId { get; set; }
        [DataMember]
        public string DepId { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string DefectFixTypeId { get; set; }
        [DataMember]
        public string DefectFixType { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        /// <summary>
        /// IsCritical is nullable here, while IsDoNotDisturb, RaiseTechnicalDefect and IsDeleted
        /// below are plain bools that read false when absent.
        /// </summary>
        [DataMember]
        public bool? IsCritical { get; set; }
        [DataMember]
        public string ReferenceDefectNumber { get; set; }
        [DataMember]
        public string ReferenceHdwId { get; set; }
        [DataMember]
        public string Remark { get; set; }
        [DataMember]
        public string IndicationTypeId { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string FrequencyTypeId { get; set; }
        [DataMember]
        public int? FrequencyValue { get; set; }
        [DataMember]
        public bool IsDoNotDisturb { get; set; }
        /// <summary>
        /// FixAfter and the other dates on this row are nullable, so an unset date stays null
        /// rather than DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? FixAfter { get; set; }
        [DataMember]
        public string DNDDescription { get; set; }
        [DataMember]
        public string FrequencyShortCode { get; set; }
        [DataMember]
        public string FrequencyDescription { get; set; }
        [DataMember]
        public string DefectDepartmentShortCode { get; set; }
        [DataMember]
        public string DefectDepartmentName { get; set; }
        [DataMember]
        public string PriorityDescription { get; set; }
        /// <summary>
        /// CrewIdTp sits next to CrewId, matching the CrewId and CrewIdTp pair that
        /// StatisticHeaderRequest sends.
        /// </summary>
        [DataMember]
        public string CrewIdTp { get; set; }
        [DataMember]
        public DateTime? DateRaised { get; set; }
        [DataMember]
        public string ComponentPosition { get; set; }
        [DataMember]
        public string CreatedById { get; set; }
        [DataMember]
        public string CreatedByName { get; set; }
        [DataMember]
        public string CreatedByRoleId { get; set; }
        [DataMember]
        public string CreatedByRoleName { get; set; }
        /// <summary>
        /// LinkedRequisitionCount is a plain int, so an unset count reads as 0.
        /// </summary>
        [DataMember]
        public int LinkedRequisitionCount { get; set; }
        /// <summary>
        /// PMSPtrId and PMSEquipmentName are separate from PtrId and EquipmentName, so a row
        /// carries two independent component references.
        /// </summary>
        [DataMember]
        public string PMSPtrId { get; set; }
        /// <summary>
        /// TechnicalDefectDwoId and TechnicalDefectNumber are strings that stay null when not
        /// given, independent of this flag's value.
        /// </summary>
        [DataMember]
        public bool RaiseTechnicalDefect { get; set; }
        [DataMember]
        public string TechnicalDefectDwoId { get; set; }
        [DataMember]
        public string TechnicalDefectNumber { get; set; }
        [DataMember]
        public string PMSEquipmentName { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
