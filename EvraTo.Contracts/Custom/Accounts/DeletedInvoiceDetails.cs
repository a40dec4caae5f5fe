/*
 * Pairs an invoice detail id with whether that detail was deleted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class DeletedInvoiceDetails
    {
        [DataMember]
        public string InvoiceDetailId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
