/*
 * Describes a component search on one vessel by component name, maker reference number or part
 * name. SearchByComponent and SearchConsumables are plain flags that are false when omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ComponentSearchRequest
    {
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string MakerRefNo { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public bool SearchByComponent { get; set; }
        [DataMember]
        public bool SearchConsumables { get; set; }
    }
}
