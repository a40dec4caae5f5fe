/*
 * Request keyed by company id and voucher number; each string stays null when the sender omits it.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class GetLinkedAdvancesForAgentInvoicesRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string VoucherNo { get; set; }
    }
}
