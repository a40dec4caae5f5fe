/*
 * Identifies a sales invoice by company, invoice, client company and customer keys, and carries
 * its status both as the shared SalesInvoiceStatus enum and as a raw integer attribute.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class EntitySalesInvoiceHeader
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string InvoiceId { get; set; }
        [DataMember]
        public string ClientCompanyId { get; set; }
        [DataMember]
        public string CustomerId { get; set; }
        [DataMember]
        public SalesInvoiceStatus InvoiceStatus { get; set; }
        /// <summary>
        /// Plain int, not typed by the enum above, and set on its own.
        /// </summary>
        [DataMember]
        public int StatusAttribute { get; set; }
    }
}
