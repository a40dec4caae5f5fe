/*
 * Request to issue a batch of sales invoices: a company id, the invoice ids and an email request
 * from the security contracts.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.Security;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class IssueSalesInvoiceBatchRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        /// <summary>
        /// Null unless supplied; the class does not check for duplicate ids.
        /// </summary>
        [DataMember]
        public List<string> InvoiceIds { get; set; }
        [DataMember]
        public SalesInvoicingEmailRequest EmailRequest { get; set; }
    }
}
