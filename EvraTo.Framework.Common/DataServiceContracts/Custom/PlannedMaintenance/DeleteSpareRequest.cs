/*
 * Request identifying a spare to delete by VesselId and VesselInventoryId, both plain strings sent
 * through data contract serialization.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class DeleteSpareRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselInventoryId { get; set; }
    }
}
