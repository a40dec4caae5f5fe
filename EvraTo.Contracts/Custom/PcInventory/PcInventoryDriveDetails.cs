/*
 * Describes one logical drive of an inventoried PC, carried in PcInventoryDetails.DriveDetails.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PcInventory
{
    [DataContract]
    public class PcInventoryDriveDetails
    {
        [DataMember]
        public string DriveLetter { get; set; }
        /// <summary>
        /// FreeSpace and Size are strings and need parsing before they can be compared.
        /// </summary>
        [DataMember]
        public string FreeSpace { get; set; }
        [DataMember]
        public string Size { get; set; }
        [DataMember]
        public string Type { get; set; }
    }
}
