/*
 * Returns the engine room condition id and vessel condition id as plain strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class EngineLogBookResponse
    {
        [DataMember]
        public string EngineRoomConditionId { get; set; }
        [DataMember]
        public string VesselConditionId { get; set; }
    }
}
