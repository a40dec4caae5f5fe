/*
 * Describes one piece of software found on an inventoried PC, carried in
 * PcInventoryDetails.SoftwareDetails.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PcInventory
{
    [DataContract]
    public class PcInventorySoftwareDetails
    {
        [DataMember]
        public string FileName { get; set; }
        [DataMember]
        public string Vendor { get; set; }
        [DataMember]
        public string Version { get; set; }
        [DataMember]
        public string ProductName { get; set; }
        /// <summary>
        /// UpdatedDate is plain text while InstalledDate is a non-nullable DateTime, so the two
        /// need different handling, and an unset InstalledDate is sent as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public string UpdatedDate { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public DateTime InstalledDate { get; set; }
        [DataMember]
        public string Type { get; set; }
    }
}
