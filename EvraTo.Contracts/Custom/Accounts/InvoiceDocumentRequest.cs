/*
 * Serializable request pairing an invoice id with a SalesInvoiceStatus; an unset status serializes
 * as the enum's zero value.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class InvoiceDocumentRequest
    {
        [DataMember]
        public string InvoiceId { get; set; }
        [DataMember]
        public EvraTo.DataServices.Shared.Enumerations.Accounts.SalesInvoiceStatus Status { get; set; }
    }
}
