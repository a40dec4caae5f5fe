/*
 * Requests invoices for payment selection by CoyId, session id and company id, with an
 * inter-company flag that defaults to false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class SelectForPayInvRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string SessionId { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public bool IsInterCmp { get; set; }
    }
}
