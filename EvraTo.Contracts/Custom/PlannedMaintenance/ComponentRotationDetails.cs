/*
 * Carries one component rotation as a serializable record: name, type and running hours for the
 * dismounted and the mounted component, the parent's name and hours, and the rotation date, with
 * every hour and date nullable.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    /// <summary>
    /// No DataMember here sets a Name, so each property name is its serialized member name, and
    /// renaming a property changes the contract.
    /// </summary>
    [DataContract]
    public class ComponentRotationDetails
    {
        [DataMember]
        public string DismountedComponentName { get; set; }
        [DataMember]
        public int? DismountedComponentRunningHours { get; set; }
        [DataMember]
        public string DismountedComponentType { get; set; }
        [DataMember]
        public string MountedComponentName { get; set; }
        [DataMember]
        public int? MountedComponentRunningHours { get; set; }
        [DataMember]
        public string MountedComponentType { get; set; }
        [DataMember]
        public string ParentComponentName { get; set; }
        [DataMember]
        public int? ParentComponentRunningHours { get; set; }
        [DataMember]
        public DateTime? RotationDate { get; set; }
    }
}
