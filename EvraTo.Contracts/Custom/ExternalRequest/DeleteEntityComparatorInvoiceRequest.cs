/*
 * Names the comparator invoice to delete by its id and carries a comment with the request.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.ExternalRequest
{
    [DataContract]
    public class DeleteEntityComparatorInvoiceRequest
    {
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public string ComparatorInvoiceId { get; set; }
    }
}
