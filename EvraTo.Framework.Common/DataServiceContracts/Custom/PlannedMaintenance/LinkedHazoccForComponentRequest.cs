/*
 * Request for Hazocc records linked to a component, with the same ComponentId, ParentComponentId
 * and VesselId members as LinkedFindingForComponentRequest.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class LinkedHazoccForComponentRequest
    {
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string ParentComponentId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
