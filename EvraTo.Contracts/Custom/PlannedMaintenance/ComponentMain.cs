/*
 * Describes a complete component record. It holds identity and a parent link; maker, model and
 * serial data; class and classification codes; spare and service account codes with descriptions;
 * and default suppliers with names. It also holds meter mode, condition source and landing status,
 * a set of bool switches, and seven nested lists for schedule tasks, run times, attributes,
 * alternate numbers, defect type mappings, spare parts and particular values. The attribute and
 * alternate number lists use ComponentAttributeDetail and ComponentAlternateNumberDetail, and each
 * of those carries its own deletion flag. Every property carries DataMember, so each one is
 * written on serialization.
 */
using System.Collections.Generic;
using EvraTo.Contracts.Custom.HotelDefectManager;
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ComponentMain
    {
        /// <summary>
        /// The three counter-kind flags are nullable, so a sender can leave one unset (nil) instead
        /// of implying false.
        /// </summary>
        [DataMember]
        public bool? IsEventCounter { get; set; }
        [DataMember]
        public bool? IsRevolutionCounter { get; set; }
        [DataMember]
        public bool? IsRunningHoursCounter { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        /// <summary>
        /// Deleted and IsActive are nullable too, unlike IsCritical and the later plain bools,
        /// which read as false when omitted.
        /// </summary>
        [DataMember]
        public bool? Deleted { get; set; }
        [DataMember]
        public bool? IsActive { get; set; }
        [DataMember]
        public DateTime? WarrantyEndDate { get; set; }
        [DataMember]
        public decimal? Mass { get; set; }
        [DataMember]
        public DateTime? DateOfInstallation { get; set; }
        [DataMember]
        public bool? EquipmentUsesSystemOil { get; set; }
        [DataMember]
        public bool? IsCLOFeedRateApplicable { get; set; }
        [DataMember]
        public bool? IsAvgBHPApplicable { get; set; }
        [DataMember]
        public string ClassCode { get; set; }
        [DataMember]
        public string ClassificationCode { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string Designer { get; set; }
        [DataMember]
        public string EdtId { get; set; }
        [DataMember]
        public string Location { get; set; }
        [DataMember]
        public string MakerName { get; set; }
        [DataMember]
        public string ModelType { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string Position { get; set; }
        [DataMember]
        public string PptId { get; set; }
        [DataMember]
        public string PtrManufacturerId { get; set; }
        [DataMember]
        public string PtrParentId { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public string SerialNumber { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string AlternateName { get; set; }
        /// <summary>
        /// A single AlternativeNumberId and AlternativeNumber travel beside the
        /// AlternateNumberDetails list, and nothing here keeps that pair in step with the list.
        /// </summary>
        [DataMember]
        public string AlternativeNumberId { get; set; }
        [DataMember]
        public string AlternativeNumber { get; set; }
        [DataMember]
        public string ClassSerialNumber { get; set; }
        [DataMember]
        public string ClassName { get; set; }
        [DataMember]
        public string DepartmentId { get; set; }
        [DataMember]
        public string ComponentCode { get; set; }
        /// <summary>
        /// Each account code and each default supplier id sits next to a separate description or
        /// name string, and nothing here checks that they match.
        /// </summary>
        [DataMember]
        public string SpareAccountCode { get; set; }
        [DataMember]
        public string SpareAccountCodeDescription { get; set; }
        [DataMember]
        public string ServiceAccountCode { get; set; }
        [DataMember]
        public string ServiceAccountCodeDescription { get; set; }
        [DataMember]
        public string SpareDefaultSupplier { get; set; }
        [DataMember]
        public string SpareDefaultSupplierName { get; set; }
        [DataMember]
        public string ServiceDefaultSupplier { get; set; }
        [DataMember]
        public string ServiceDefaultSupplierName { get; set; }
        [DataMember]
        public string COYId { get; set; }
        [DataMember]
        public string MlaIdIconType { get; set; }
        [DataMember]
        public string RequestStatus { get; set; }
        [DataMember]
        public string EncIdRefrigerantType { get; set; }
        [DataMember]
        public string SubstanceName { get; set; }
        [DataMember]
        public string LfiId { get; set; }
        [DataMember]
        public string ComponentLandingStatusId { get; set; }
        [DataMember]
        public string ComponentLandingStatus { get; set; }
        [DataMember]
        public string MlaIdMeterMode { get; set; }
        [DataMember]
        public string MeterMode { get; set; }
        /// <summary>
        /// LinkedHDMComponentId and LinkedHDMComponentName are likewise separate strings, with no
        /// link enforced between them.
        /// </summary>
        [DataMember]
        public string LinkedHDMComponentId { get; set; }
        [DataMember]
        public string LinkedHDMComponentName { get; set; }
        [DataMember]
        public string MlaIdConditionSource { get; set; }
        [DataMember]
        public string ConditionSourceId { get; set; }
        [DataMember]
        public string PwcId { get; set; }
        [DataMember]
        public string ConditionName { get; set; }
        [DataMember]
        public string VprId { get; set; }
        [DataMember]
        public bool IsCritical { get; set; }
        [DataMember]
        public bool IsContainingODS { get; set; }
        /// <summary>
        /// These switches are independent bools, and nothing here rules out contradictory
        /// combinations such as ResetCounterToZero and RetainLastCounterReading both being true.
        /// </summary>
        [DataMember]
        public bool UpdateParentMeter { get; set; }
        [DataMember]
        public bool DisconnectParentMeter { get; set; }
        [DataMember]
        public bool ResetCounterToZero { get; set; }
        [DataMember]
        public bool RetainLastCounterReading { get; set; }
        /// <summary>
        /// These are separate component-level and system-area-level flags. Both read as false when
        /// omitted, and neither constrains the other.
        /// </summary>
        [DataMember]
        public bool IsDuelFuelTypesApplicable { get; set; }
        [DataMember]
        public bool IsDuelFuelTypesApplicableForSystemArea { get; set; }
        [DataMember]
        public bool EquipmentUsesLubeOil { get; set; }
        /// <summary>
        /// Each list is null unless set. A null list is written as nil and an empty list as an
        /// element with no children, so a receiver can see either form.
        /// </summary>
        [DataMember]
        public List<ComponentScheduleTask> ScheduleTask { get; set; }
        [DataMember]
        public List<ComponentRunTimeDetail> ComponentRunTimeDetail { get; set; }
        [DataMember]
        public List<ComponentAttributeDetail> ComponentAttributes { get; set; }
        [DataMember]
        public List<ComponentAlternateNumberDetail> AlternateNumberDetails { get; set; }
        [DataMember]
        public List<MapDefectTypeToComponent> MapDefectTypeToComponentDetail { get; set; }
        [DataMember]
        public List<SearchSparePartResponse> MappedSpareParts { get; set; }
        [DataMember]
        public List<ParticularSpecificValue> ParticularSpecificValue { get; set; }
    }
}
