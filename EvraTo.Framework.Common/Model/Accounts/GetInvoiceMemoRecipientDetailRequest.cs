/*
 * Carries an accounting company id, an invoice header id and a MemoRecipientType as a serializable
 * request; Recipient keeps the enum's zero value when absent.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Common.Model.Accounts
{
    [DataContract]
    public class GetInvoiceMemoRecipientDetailRequest
    {
        [DataMember]
        public string AccountingCompanyID { get; set; }
        [DataMember]
        public string InvoiceHeaderId { get; set; }
        [DataMember]
        public MemoRecipientType Recipient { get; set; }
    }
}
