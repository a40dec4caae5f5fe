/*
 * One result row of the component explorer search: a flat DataContract of strings and flags. No
 * DataMember sets an Order, so DataContractSerializer emits the members alphabetically rather than
 * in declaration order. Each property name is also its wire name, so renaming a property breaks
 * any peer that still uses the old name.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PMSLibrary
{
    [DataContract]
    public class ComponentExplorerSearchResponse
    {
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string ClassCode { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string Designer { get; set; }
        /// <summary>
        /// The three counter flags are plain bools, so a row that lacks them deserializes with each
        /// set to false.
        /// </summary>
        [DataMember]
        public bool HasEventsCounter { get; set; }
        [DataMember]
        public bool HasRevolutionCounter { get; set; }
        [DataMember]
        public bool HasRunningHoursCounter { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public string MakerName { get; set; }
        [DataMember]
        public string ModelType { get; set; }
        [DataMember]
        public string Position { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        /// <summary>
        /// Parent reference kept as a plain string; it is null when the sender does not supply it.
        /// </summary>
        [DataMember]
        public string PtrParentId { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public string SystemAreaName { get; set; }
        [DataMember]
        public bool IsCritical { get; set; }
        [DataMember]
        public string DesignerId { get; set; }
        [DataMember]
        public string MakerId { get; set; }
        [DataMember]
        public string TypeId { get; set; }
    }
}
