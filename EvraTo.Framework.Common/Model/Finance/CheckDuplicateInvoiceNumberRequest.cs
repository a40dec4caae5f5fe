/*
 * Carries an accounting company id, a supplier id, an invoice number and an invoice header id as
 * four strings, and any of them may be null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class CheckDuplicateInvoiceNumberRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string InvoiceNumber { get; set; }
        [DataMember]
        public string SupplierId { get; set; }
        [DataMember]
        public string InvoiceHeaderId { get; set; }
    }
}
