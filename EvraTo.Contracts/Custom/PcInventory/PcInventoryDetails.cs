/*
 * Carries the full inventory record of one PC across a data-contract service boundary. It combines
 * scalar hardware, network, operating system and audit fields with lists of installed software,
 * logical drives, physical drives and critical updates. Only properties marked DataMember are
 * serialized. No Order is set, so the serializer writes them in alphabetical order. Each property
 * name is also its element name on the wire, so renaming one breaks peers that already exchange
 * this contract.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PcInventory
{
    /// <summary>
    /// Most fields are plain strings with no format enforced here, so values such as Cpu, NetIp,
    /// NetMac or OsVers arrive exactly as the sender wrote them.
    /// </summary>
    [DataContract]
    public class PcInventoryDetails
    {
        /// <summary>
        /// Each list stays null when the sender omits it, so readers must check for null before
        /// iterating rather than expect an empty list.
        /// </summary>
        [DataMember]
        public List<PcInventorySoftwareDetails> SoftwareDetails { get; set; }
        [DataMember]
        public string PciId { get; set; }
        [DataMember]
        public string SerNo { get; set; }
        [DataMember]
        public List<PcInventoryDriveDetails> DriveDetails { get; set; }
        [DataMember]
        public List<PhysicalDriveDetails> PhysicalDriveDetails { get; set; }
        [DataMember]
        public string Location { get; set; }
        [DataMember]
        public string NetName { get; set; }
        [DataMember]
        public DateTime? AuditDate { get; set; }
        [DataMember]
        public string Cpu { get; set; }
        [DataMember]
        public List<PcInventoryCriticalUpdate> CriticalUpdates { get; set; }
        [DataMember]
        public string DisplAdapt { get; set; }
        [DataMember]
        public DateTime? InstalledDate { get; set; }
        [DataMember]
        public string Keyboard { get; set; }
        [DataMember]
        public string Manufact { get; set; }
        [DataMember]
        public string Model { get; set; }
        [DataMember]
        public string Monitor { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string NetIp { get; set; }
        [DataMember]
        public string NetMac { get; set; }
        [DataMember]
        public string NetUser { get; set; }
        [DataMember]
        public string Os { get; set; }
        [DataMember]
        public string OsProdId { get; set; }
        [DataMember]
        public string OsServPack { get; set; }
        [DataMember]
        public string OsVers { get; set; }
        /// <summary>
        /// Ram is text rather than a number, so any arithmetic or sorting on it needs parsing by
        /// the consumer.
        /// </summary>
        [DataMember]
        public string Ram { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string BiosVers { get; set; }
        [DataMember]
        public string Comments { get; set; }
        [DataMember]
        public string DefaultGateway { get; set; }
        [DataMember]
        public string DeviceTypeId { get; set; }
        [DataMember]
        public string File { get; set; }
        [DataMember]
        public string GuId { get; set; }
        [DataMember]
        public string Hardware { get; set; }
        /// <summary>
        /// Nullable, so null stays distinct from false here, unlike the non-nullable IsDeleted on
        /// PcInventorySummary.
        /// </summary>
        [DataMember]
        public bool? IsDeleted { get; set; }
        [DataMember]
        public bool? Net { get; set; }
        [DataMember]
        public string NetCard1 { get; set; }
        [DataMember]
        public string NetCard2 { get; set; }
        [DataMember]
        public string SubnetMask { get; set; }
        [DataMember]
        public string SystemType { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        /// <summary>
        /// Unlike AuditDate and InstalledDate this date cannot be null, so an unset value is
        /// serialized as DateTime.MinValue instead of being left empty.
        /// </summary>
        [DataMember]
        public DateTime UpdatedOn { get; set; }
    }
}
