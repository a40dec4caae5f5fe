/*
 * Describes one exception invoice: ids, order number, vessel, supplier, office, invoice number,
 * currency and date, and its amount parts.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Purchasing
{
    [DataContract]
    public class ExceptionInvoiceResponse
    {
        [DataMember]
        public string IncId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        [DataMember]
        public string OfficeId { get; set; }
        [DataMember]
        public string OfficeName { get; set; }
        [DataMember]
        public string InvoiceNumber { get; set; }
        [DataMember]
        public string Currency { get; set; }
        /// <summary>
        /// Non-nullable date; an absent value becomes DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime InvoiceDate { get; set; }
        [DataMember]
        public decimal Goods { get; set; }
        [DataMember]
        public decimal Freight { get; set; }
        [DataMember]
        public decimal VAT { get; set; }
        /// <summary>
        /// TotalAmount is sent as its own value, and nothing here checks it against Goods, Freight,
        /// VAT and Packaging; all amounts are non-nullable, so missing ones deserialize as 0.
        /// </summary>
        [DataMember]
        public decimal TotalAmount { get; set; }
        [DataMember]
        public decimal Packaging { get; set; }
    }
}
