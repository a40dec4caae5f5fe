/*
 * Carries a system area id, a vessel id and a type id, plus two bool filters for a component
 * query.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ComponentDetailRequest
    {
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// Both bools read as false when omitted.
        /// </summary>
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public string TypeId { get; set; }
        [DataMember]
        public bool IsReceived { get; set; }
    }
}
