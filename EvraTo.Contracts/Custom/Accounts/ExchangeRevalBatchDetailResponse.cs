/*
 * Carries one exchange revaluation batch row's description and status id, with the accounting
 * company key and name, as a serializable data contract.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class ExchangeRevalBatchDetailResponse
    {
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string AccCompanyName { get; set; }
    }
}
