/*
 * Pairs an invoice footer id with its display name.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class VesselSalesInvoiceFooterType
    {
        [DataMember]
        public string InvoiceFooterId { get; set; }
        [DataMember]
        public string InvoiceFooterName { get; set; }
    }
}
