/*
 * Describes one row of a component search result as a data contract: the component's identity and
 * position in the system area, its maker and designer, which counters it carries, its landing
 * state and its condition source and alternative part fields. Only members marked [DataMember] are
 * serialized. None of the attributes sets a Name, so each element on the wire takes the property
 * name exactly as written. Renaming a property therefore changes the contract that callers see.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class SearchComponentsResponse
    {
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string ComponentClassCode { get; set; }
        [DataMember]
        public string ComponentCode { get; set; }
        [DataMember]
        public string ComponentType { get; set; }
        [DataMember]
        public string Designer { get; set; }
        [DataMember]
        public string Maker { get; set; }
        [DataMember]
        public string Position { get; set; }
        [DataMember]
        public int? ComponentSequence { get; set; }
        /// <summary>
        /// IsCritical is byte?, not bool? like the flags around it, so a reader has to compare it
        /// to a number rather than test it as true or false.
        /// </summary>
        [DataMember]
        public byte? IsCritical { get; set; }
        [DataMember]
        public bool? RunningHourCounter { get; set; }
        [DataMember]
        public bool? RevolutionCounter { get; set; }
        [DataMember]
        public bool? EventCounter { get; set; }
        [DataMember]
        public bool? IsActive { get; set; }
        [DataMember]
        public bool? IsAddedToLandingBasket { get; set; }
        [DataMember]
        public bool? IsLanded { get; set; }
        /// <summary>
        /// LandingDate, IsLanded and the landing form, port and country fields are separate values,
        /// and each can be null on its own, since the type ties none of them together.
        /// </summary>
        [DataMember]
        public DateTime? LandingDate { get; set; }
        [DataMember]
        public int? AlternativeNoCount { get; set; }
        /// <summary>
        /// ParentComponentId links a row to another component by id rather than nesting it, so any
        /// tree has to be rebuilt from the flat rows by matching ids.
        /// </summary>
        [DataMember]
        public string ParentComponentId { get; set; }
        [DataMember]
        public string SerialNumber { get; set; }
        [DataMember]
        public string AlternativeNumber { get; set; }
        [DataMember]
        public string AlternateName { get; set; }
        [DataMember]
        public string MakerId { get; set; }
        [DataMember]
        public string LfdId { get; set; }
        [DataMember]
        public string LandingFormNumber { get; set; }
        [DataMember]
        public string LandingPortName { get; set; }
        [DataMember]
        public string LandingCountryName { get; set; }
        [DataMember]
        public string LinkedHDMComponentId { get; set; }
        [DataMember]
        public string EquipmentCategoryName { get; set; }
        [DataMember]
        public string MlaIdConditionSource { get; set; }
        [DataMember]
        public string ConditionSourceId { get; set; }
        [DataMember]
        public string PwcId { get; set; }
        [DataMember]
        public string ConditionName { get; set; }
        [DataMember]
        public string AlternativePartType { get; set; }
        [DataMember]
        public string AlternativePartNumberDescription { get; set; }
        /// <summary>
        /// TotalRecords is a non-nullable int held on every row rather than on a wrapper type, so
        /// it reads as 0 when it is left unset.
        /// </summary>
        [DataMember]
        public int TotalRecords { get; set; }
    }
}
