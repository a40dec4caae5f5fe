/*
 * Request carrying a comparator invoice id and a part-invoice flag; IsPartInvoice is false when
 * the sender omits it.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Abstraction
{
    [DataContract]
    public class UpdatePartInvoiceReq
    {
        [DataMember]
        public string ComparatorInvoiceId { get; set; }
        [DataMember]
        public bool IsPartInvoice { get; set; }
    }
}
