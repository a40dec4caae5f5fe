/*
 * Asks whether a communication exists, keyed by communication id, number, type id and vessel id.
 * Each key is an optional string that the contract does not require.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class CommunicationExistsRequest
    {
        [DataMember]
        public string CommunicationId { get; set; }
        [DataMember]
        public string CommunicationNumber { get; set; }
        [DataMember]
        public string CommunicationTypeId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
