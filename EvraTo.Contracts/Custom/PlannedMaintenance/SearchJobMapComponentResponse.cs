/*
 * Describes one component row returned by the job-mapping component search: name, maker, designer,
 * position, class, system area, department, warranty and last service dates, counter flags, parent
 * link, landing details and a marketplace flag.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class SearchJobMapComponentResponse
    {
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string Maker { get; set; }
        [DataMember]
        public string Position { get; set; }
        [DataMember]
        public string ComponentType { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string ClassId { get; set; }
        /// <summary>
        /// IsCritical is byte? here, while the request type sends a field of the same name as int.
        /// The two sides therefore use different numeric types for it.
        /// </summary>
        [DataMember]
        public byte? IsCritical { get; set; }
        [DataMember]
        public string SystemAreaName { get; set; }
        [DataMember]
        public DateTime? WarrantyDate { get; set; }
        [DataMember]
        public string SerialNumber { get; set; }
        [DataMember]
        public string Designer { get; set; }
        /// <summary>
        /// IsActive is a plain bool, unlike the nullable flags in this row. An unset value reads as
        /// false and cannot be told apart from an inactive component.
        /// </summary>
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public DateTime? LastServiceDate { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public bool? EventCounter { get; set; }
        [DataMember]
        public bool? RevolutionCounter { get; set; }
        [DataMember]
        public bool? RunningHourCounter { get; set; }
        [DataMember]
        public string DepartmentId { get; set; }
        /// <summary>
        /// ParentComponentId relates rows by id rather than by nesting them.
        /// </summary>
        [DataMember]
        public string ParentComponentId { get; set; }
        [DataMember]
        public bool? IsAddedToLandingBasket { get; set; }
        [DataMember]
        public bool? IsLanded { get; set; }
        [DataMember]
        public string LfdId { get; set; }
        [DataMember]
        public string LandingFormNumber { get; set; }
        [DataMember]
        public string LandingPortName { get; set; }
        [DataMember]
        public string LandingCountryName { get; set; }
        [DataMember]
        public DateTime? LandingDate { get; set; }
        [DataMember]
        public bool? IsMarketPlace { get; set; }
    }
}
