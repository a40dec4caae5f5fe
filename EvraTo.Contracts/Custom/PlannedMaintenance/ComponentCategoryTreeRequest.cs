/*
 * Bundles the inputs for a component category tree request: several identifier strings, an
 * optional functional area enum and three bool switches.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ComponentCategoryTreeRequest
    {
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string CategoryId { get; set; }
        /// <summary>
        /// Nullable enum, so leaving it unset sends nil instead of the enum's zero member.
        /// </summary>
        [DataMember]
        public SystemAreaFunctionalType? FunctionalArea { get; set; }
        [DataMember]
        public bool IsComponentClick { get; set; }
        [DataMember]
        public string SyaId { get; set; }
        /// <summary>
        /// Like the other two switches, an omitted value reads as false.
        /// </summary>
        [DataMember]
        public bool UseTreeWithComponentHierarchy { get; set; }
        [DataMember]
        public string AlternateTemplateId { get; set; }
        [DataMember]
        public bool GetBelvitoCategory { get; set; }
        [DataMember]
        public string ModuleId { get; set; }
        [DataMember]
        public string ParentComponentId { get; set; }
    }
}
