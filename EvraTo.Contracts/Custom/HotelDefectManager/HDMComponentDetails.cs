/*
 * Full detail of one hotel component: identity and hierarchy ids, maker, model and designer each
 * as name plus id, serial and alternative numbers, flags for active, critical and each counter
 * kind, and a warranty end date. Five lists attach related data: work orders, run-time details,
 * linked PMS components, defect-type mappings and mapped spare parts, the last as
 * HDMComponentMappedSpares entries.
 */
using System.Collections.Generic;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.Common;
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HotelDefectManager
{
    [DataContract]
    public class HDMComponentDetails
    {
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public bool Deleted { get; set; }
        /// <summary>
        /// Three independent counter flags; HDMComponentSearchResponse names the matching flags
        /// IsEventsCounter and IsRevolutionsCounter, so name-based mapping between the two types
        /// does not pair them.
        /// </summary>
        [DataMember]
        public bool IsEventCounter { get; set; }
        [DataMember]
        public bool IsRevolutionCounter { get; set; }
        [DataMember]
        public bool IsRunningHoursCounter { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string PtrParentId { get; set; }
        [DataMember]
        public string ComponentCode { get; set; }
        [DataMember]
        public string Position { get; set; }
        [DataMember]
        public string DepartmentId { get; set; }
        [DataMember]
        public string Designer { get; set; }
        [DataMember]
        public string DesignerId { get; set; }
        [DataMember]
        public string MakerName { get; set; }
        [DataMember]
        public string MakerId { get; set; }
        [DataMember]
        public string ModelType { get; set; }
        [DataMember]
        public string ModelTypeId { get; set; }
        [DataMember]
        public string SerialNumber { get; set; }
        [DataMember]
        public string AlternateName { get; set; }
        [DataMember]
        public string AlternativeNumberId { get; set; }
        [DataMember]
        public string AlternativeNumber { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public bool IsCritical { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        /// <summary>
        /// Nullable, so a component with no warranty date leaves it null instead of
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? WarrantyEndDate { get; set; }
        [DataMember]
        public string MlaIdIconType { get; set; }
        /// <summary>
        /// Each of the five lists is null when omitted, and iterating a null list throws a
        /// NullReferenceException.
        /// </summary>
        [DataMember]
        public List<HDMWorkOrder> WorkOrder { get; set; }
        [DataMember]
        public List<ComponentRunTimeDetail> ComponentRunTimeDetail { get; set; }
        [DataMember]
        public List<HierarchyExplorerMappingDetail> LinkedPMSComponents { get; set; }
        [DataMember]
        public List<MapDefectTypeToComponent> MapDefectTypeToComponentDetail { get; set; }
        [DataMember]
        public List<HDMComponentMappedSpares> MappedSpareParts { get; set; }
    }
}
