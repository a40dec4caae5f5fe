/*
 * Request for a sales invoice's memo recipient: the invoice id plus a MemoRecipientType selector,
 * which is 0 when omitted.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class GetSalesInvoiceMemoRecipientRequest
    {
        [DataMember]
        public string InvoiceId { get; set; }
        [DataMember]
        public MemoRecipientType MemoRecipientType { get; set; }
    }
}
