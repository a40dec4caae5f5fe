/*
 * Search result row for a component: name, code, maker, model, position, ids for the component,
 * its parent, system area, maker and department, warranty date, criticality and activity, counter
 * flags and whether a PMS component is linked.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HotelDefectManager
{
    [DataContract]
    public class HDMComponentSearchResponse
    {
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string Maker { get; set; }
        [DataMember]
        public string Position { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string Model { get; set; }
        [DataMember]
        public string ComponentCode { get; set; }
        /// <summary>
        /// IsCritical is a plain bool, but IsActive below is bool? and can be null, so a result may
        /// leave activity unknown.
        /// </summary>
        [DataMember]
        public bool IsCritical { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public bool? IsActive { get; set; }
        [DataMember]
        public string ParentComponentId { get; set; }
        [DataMember]
        public string AlternativeNumber { get; set; }
        [DataMember]
        public string AlternateName { get; set; }
        [DataMember]
        public string DepartmentId { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
        [DataMember]
        public DateTime? WarrantyDate { get; set; }
        [DataMember]
        public string MakerId { get; set; }
        [DataMember]
        public bool IsRunningHoursCounter { get; set; }
        /// <summary>
        /// These plural names differ from IsEventCounter and IsRevolutionCounter in
        /// HDMComponentDetails, so name-based mapping between the two types does not pair them.
        /// </summary>
        [DataMember]
        public bool IsEventsCounter { get; set; }
        [DataMember]
        public bool IsRevolutionsCounter { get; set; }
        [DataMember]
        public bool IsPMSComponentLinked { get; set; }
    }
}
