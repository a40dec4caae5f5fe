/*
 * Serializable request naming a job, vessel and work order. The same three keys also appear on
 * PostponeRoundWOResponse.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class PostponeRoundWORequest
    {
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string WorkOrderId { get; set; }
    }
}
