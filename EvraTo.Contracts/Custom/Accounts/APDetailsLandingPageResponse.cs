/*
 * Summary row for one accounting company: its currency, identifier, description and five invoice
 * counts.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class APDetailsLandingPageResponse
    {
        [DataMember]
        public string CoyCurrency { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string Description { get; set; }
        /// <summary>
        /// All five counts are non-nullable ints and read as 0 when not set.
        /// </summary>
        [DataMember]
        public int AvailableForPostingInvoiceCount { get; set; }
        [DataMember]
        public int SelectForPaymentInvoiceCount { get; set; }
        [DataMember]
        public int FinalisePaymentInvoiceCount { get; set; }
        [DataMember]
        public int ConfirmPaymentInvoiceCount { get; set; }
        [DataMember]
        public int DiscountedInvoiceCount { get; set; }
    }
}
