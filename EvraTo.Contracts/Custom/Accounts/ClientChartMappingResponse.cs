/*
 * Response contract for one mapping row: a client account with its id, number and description,
 * LkdId, and a from/to account pair in which each account has its own description.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class ClientChartMappingResponse
    {
        [DataMember]
        public string ClientId { get; set; }
        [DataMember]
        public string LkdId { get; set; }
        [DataMember]
        public string AccountNumber { get; set; }
        [DataMember]
        public string ClientDescription { get; set; }
        [DataMember]
        public string AccountFrom { get; set; }
        [DataMember]
        public string FromDescription { get; set; }
        [DataMember]
        public string AccountTo { get; set; }
        [DataMember]
        public string ToDescription { get; set; }
    }
}
