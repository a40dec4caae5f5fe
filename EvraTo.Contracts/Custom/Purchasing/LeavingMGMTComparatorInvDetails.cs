/*
 * Describes one invoice in a leaving-management comparison. It holds number, order, supplier,
 * currency and journal type. It also carries goods, freight, tax, packaging and local total
 * amounts, plus invoice, created and due dates.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Purchasing
{
    [DataContract]
    public class LeavingMGMTComparatorInvDetails
    {
        [DataMember]
        public string InvoiceNumber { get; set; }
        /// <summary>
        /// The three dates are non-nullable and become DateTime.MinValue when absent, while every
        /// amount is nullable and stays null.
        /// </summary>
        [DataMember]
        public DateTime InvoiceDate { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        [DataMember]
        public string SupplierId { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public decimal? GoodsAmount { get; set; }
        [DataMember]
        public bool IsPartInvoice { get; set; }
        [DataMember]
        public string JournalTypeDesc { get; set; }
        [DataMember]
        public DateTime CreatedDate { get; set; }
        [DataMember]
        public DateTime DueDate { get; set; }
        [DataMember]
        public decimal? FreightValue { get; set; }
        [DataMember]
        public decimal? Tax { get; set; }
        /// <summary>
        /// Carried as given, not summed here from the other amounts.
        /// </summary>
        [DataMember]
        public decimal? TotalAmountLocal { get; set; }
        [DataMember]
        public decimal? PackagingAmount { get; set; }
    }
}
