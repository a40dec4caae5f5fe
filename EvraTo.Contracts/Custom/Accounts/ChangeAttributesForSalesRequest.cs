/*
 * Requests that a list of sales invoice ids be moved to one TemporaryInvoiceHeaderAttribute value,
 * with an accompanying comment.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class ChangeAttributesForSalesRequest
    {
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public List<string> InvoiceIds { get; set; }
        [DataMember]
        public TemporaryInvoiceHeaderAttribute UpdateToStatus { get; set; }
    }
}
