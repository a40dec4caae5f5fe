/*
 * Filter for a PC inventory query by device type ids, deleted state, PC name and a user menu item.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Contracts.Custom.PcInventory
{
    [DataContract]
    public class PcInventoryRequest
    {
        [DataMember]
        public List<string> DeviceTypeIds { get; set; }
        /// <summary>
        /// Nullable, so a sender can leave it unset instead of choosing true or false.
        /// </summary>
        [DataMember]
        public bool? IsDeleted { get; set; }
        [DataMember]
        public string PciName { get; set; }
        [DataMember]
        public UserMenuItem UserMenuFilter { get; set; }
    }
}
