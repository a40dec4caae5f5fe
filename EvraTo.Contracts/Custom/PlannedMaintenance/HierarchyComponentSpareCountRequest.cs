/*
 * Requests spare counts for a component on a vessel within a module, with a flag that says whether
 * the component comes from the hierarchy.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class HierarchyComponentSpareCountRequest
    {
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public bool IsComponentFromHierarchy { get; set; }
        [DataMember]
        public string ModuleId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
