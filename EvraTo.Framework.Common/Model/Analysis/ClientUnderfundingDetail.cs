/*
 * Describes one underfunding line: ids, supplier, order and invoice numbers, a currency, and a
 * nullable invoice date, total and USD amount. Nothing here converts InvoiceTotalAmount to
 * AmountInUSD; both are sent as given.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Analysis
{
    [DataContract]
    public class ClientUnderfundingDetail
    {
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string Supplier { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string InvoiceNumber { get; set; }
        [DataMember]
        public DateTime? InvoiceDate { get; set; }
        [DataMember]
        public decimal? InvoiceTotalAmount { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public decimal? AmountInUSD { get; set; }
    }
}
