/*
 * Describes a component rotation as one serializable object. It gives the dismounted and mounted
 * components with id, model and total running hours, the parent component, the position, the
 * rotation date and the vessel. Hour and date fields are nullable. The two counter flags at the
 * end are plain booleans and are false when a sender omits them.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ComponentRotationResponse
    {
        [DataMember]
        public string PvrId { get; set; }
        [DataMember]
        public string DismountedComponent { get; set; }
        [DataMember]
        public string DismountedComponentModel { get; set; }
        [DataMember]
        public int? DismountingComponentTotalRunningHrs { get; set; }
        [DataMember]
        public string MountedComponent { get; set; }
        [DataMember]
        public string MountedComponentModel { get; set; }
        [DataMember]
        public int? MountingComponentTotalRunningHrs { get; set; }
        [DataMember]
        public string ParentComponentName { get; set; }
        [DataMember]
        public int? ParentComponentTotalRunningHrs { get; set; }
        [DataMember]
        public string Position { get; set; }
        [DataMember]
        public DateTime? RotatedDate { get; set; }
        [DataMember]
        public string DismountedComponentId { get; set; }
        [DataMember]
        public string MountedComponentId { get; set; }
        [DataMember]
        public string ParentComponentPprId { get; set; }
        [DataMember]
        public string ParentComponentId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// This is a separate member from ParentComponentTotalRunningHrs, so a meter reading and a
        /// total travel as two independent values.
        /// </summary>
        [DataMember]
        public int? ParentComponentMeterRunningHrs { get; set; }
        /// <summary>
        /// This flag is independent of RetainLastCounterReading. The contract accepts any
        /// combination of the two.
        /// </summary>
        [DataMember]
        public bool ResetCounterToZero { get; set; }
        [DataMember]
        public bool RetainLastCounterReading { get; set; }
    }
}
