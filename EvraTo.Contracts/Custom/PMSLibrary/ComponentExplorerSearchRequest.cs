/*
 * Search filter contract for the component explorer. Every property is a DataMember, so all of
 * them travel on the wire, and any string the sender leaves out arrives null. Criticality is a
 * nullable bool, so a sender can leave the criticality filter unset instead of forcing false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PMSLibrary
{
    [DataContract]
    public class ComponentExplorerSearchRequest
    {
        [DataMember]
        public string TopSystemAreaId { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string MakerId { get; set; }
        [DataMember]
        public string ModelId { get; set; }
        [DataMember]
        public string DesignerId { get; set; }
        [DataMember]
        public bool? Criticality { get; set; }
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string MenuType { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string FleetId { get; set; }
        /// <summary>
        /// Both include switches are plain bools, so a sender that omits either one is read as
        /// false.
        /// </summary>
        [DataMember]
        public bool IncludeChildSystemArea { get; set; }
        [DataMember]
        public bool IncludeChildComponents { get; set; }
    }
}
