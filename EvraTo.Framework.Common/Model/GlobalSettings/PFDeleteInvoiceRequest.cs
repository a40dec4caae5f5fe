/*
 * Request data contract that applies one MatchReason and one requested InvoiceStatus to every
 * invoice id in its list. A null or empty list names no invoices.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.GlobalSettings
{
    [DataContract]
    public class PFDeleteInvoiceRequest
    {
        [DataMember]
        public List<string> InvoiceIds { get; set; }
        [DataMember]
        public string MatchReason { get; set; }
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Accounts.InvoiceStatus RequestedStatus { get; set; }
    }
}
