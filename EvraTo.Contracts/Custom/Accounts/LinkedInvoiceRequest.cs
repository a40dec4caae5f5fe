/*
 * Names an accounting company and a credit note voucher for a linked-invoice request.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class LinkedInvoiceRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string CreditNoteVoucher { get; set; }
    }
}
