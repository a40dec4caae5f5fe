/*
 * Lighter row form of a PC inventory record: identity, location, audit and install dates, RAM and
 * device type, without the nested lists that PcInventoryDetails carries.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PcInventory
{
    [DataContract]
    public class PcInventorySummary
    {
        [DataMember]
        public string PciId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Location { get; set; }
        [DataMember]
        public DateTime? PciAuditDate { get; set; }
        [DataMember]
        public DateTime? InstalledDate { get; set; }
        [DataMember]
        public string Ram { get; set; }
        [DataMember]
        public string VlkIdDeviceType { get; set; }
        [DataMember]
        public string DeviceType { get; set; }
        /// <summary>
        /// Non-nullable, so a missing value reads as false, unlike the nullable IsDeleted on
        /// PcInventoryDetails.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
