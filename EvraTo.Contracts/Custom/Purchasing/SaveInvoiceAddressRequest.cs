/*
 * Wraps an InvoiceAddressDetail to save, plus a flag asking for the saved record to be fetched
 * again.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Purchasing
{
    [DataContract]
    public class SaveInvoiceAddressRequest
    {
        [DataMember]
        public bool RefetchAfterSave { get; set; }
        [DataMember]
        public InvoiceAddressDetail Request { get; set; }
    }
}
