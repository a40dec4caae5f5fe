/*
 * Details of one installed update on a PC, with caption, description, hotfix id, service pack and
 * status as strings. InstalledOn is a plain DateTime, so an omitted value deserializes to
 * default(DateTime), which is DateTime.MinValue, not null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PcInventory
{
    [DataContract]
    public class PcInventoryCriticalUpdate
    {
        [DataMember]
        public DateTime InstalledOn { get; set; }
        [DataMember]
        public string Caption { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string HotFixId { get; set; }
        [DataMember]
        public string ServicePackInEffect { get; set; }
        [DataMember]
        public string Status { get; set; }
    }
}
