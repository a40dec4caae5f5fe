/*
 * Maps a pay scale accumulator, by PsnId and name, to a client. It also carries a PcaId, a
 * cancellation flag and a raw integer AttributeType that reads 0 when absent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class ClientAccumulatorMappingDetail
    {
        [DataMember]
        public string PsnId { get; set; }
        [DataMember]
        public string PSNName { get; set; }
        [DataMember]
        public bool IsCancelled { get; set; }
        [DataMember]
        public string CliId { get; set; }
        [DataMember]
        public string PcaId { get; set; }
        [DataMember]
        public int AttributeType { get; set; }
    }
}
