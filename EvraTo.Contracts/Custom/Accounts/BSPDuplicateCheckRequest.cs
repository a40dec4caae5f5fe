/*
 * Input to a BSP duplicate check: CoyId, CompanyId and a SessionId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class BSPDuplicateCheckRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string SessionId { get; set; }
    }
}
