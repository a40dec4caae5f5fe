/*
 * One movement type and subtype set up for a client, with nullable pay and leave ratios and a
 * cancellation flag. A null ratio means none was given, which is not the same as a ratio of zero.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class ClientMovementDetail
    {
        [DataMember]
        public string ClientId { get; set; }
        [DataMember]
        public string MovementTypeDescription { get; set; }
        [DataMember]
        public string MovementTypeId { get; set; }
        [DataMember]
        public decimal? PayRatio { get; set; }
        [DataMember]
        public string ClientMovementId { get; set; }
        [DataMember]
        public string MovementSubTypeId { get; set; }
        [DataMember]
        public string MovementSubTypeDescription { get; set; }
        [DataMember]
        public bool IsCancelled { get; set; }
        [DataMember]
        public decimal? LeaveRatio { get; set; }
    }
}
