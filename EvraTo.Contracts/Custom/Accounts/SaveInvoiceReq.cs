/*
 * Wraps an edited InvoiceHeaderEntityDetail with a flag for a newly attached document and a flag
 * for whether the accounting company rate applies.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class SaveInvoiceReq
    {
        [DataMember]
        public InvoiceHeaderEntityDetail EditedInvoice { get; set; }
        [DataMember]
        public bool IsNewDocumentAttached { get; set; }
        [DataMember]
        public bool IsApplicableForAccCompanyRate { get; set; }
    }
}
