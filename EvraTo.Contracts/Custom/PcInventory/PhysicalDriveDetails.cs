/*
 * Describes one physical drive of an inventoried PC, carried in
 * PcInventoryDetails.PhysicalDriveDetails next to the logical drive list, both types having a
 * DriveLetter string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PcInventory
{
    [DataContract]
    public class PhysicalDriveDetails
    {
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string DriveLetter { get; set; }
        [DataMember]
        public string Manufacturer { get; set; }
    }
}
