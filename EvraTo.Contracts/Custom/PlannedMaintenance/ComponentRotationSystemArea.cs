/*
 * Holds a CrsId, a CrsIdParent, a PgrId and VesComponentName as plain strings, each null when not
 * set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ComponentRotationSystemArea
    {
        [DataMember]
        public string CrsId { get; set; }
        [DataMember]
        public string CrsIdParent { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string VesComponentName { get; set; }
    }
}
