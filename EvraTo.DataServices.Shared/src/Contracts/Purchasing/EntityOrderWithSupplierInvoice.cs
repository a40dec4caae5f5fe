/*
 * Describes one supplier invoice on an order: journal type, voucher number, company and order,
 * dates, status, amounts with up to four tax lines, document ids, supplier and currency. The
 * serializer orders members by name, not by the order they are declared in.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class EntityOrderWithSupplierInvoice
    {
        [DataMember]
        public string JournalType { get; set; }
        [DataMember]
        public string InvoiceVoucherNumber { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string OrderNo { get; set; }
        /// <summary>
        /// InvoiceDate is required as a value type, while LastUpdatedDate and InvoicePaidDate are
        /// nullable.
        /// </summary>
        [DataMember]
        public DateTime InvoiceDate { get; set; }
        [DataMember]
        public string SupplierReferenceNumber { get; set; }
        /// <summary>
        /// InvoiceStatus text and InvoiceStatusCode are sent separately. The code is a plain int
        /// that defaults to 0.
        /// </summary>
        [DataMember]
        public string InvoiceStatus { get; set; }
        [DataMember]
        public int InvoiceStatusCode { get; set; }
        [DataMember]
        public DateTime? LastUpdatedDate { get; set; }
        /// <summary>
        /// Goods, freight, tax and total amounts are independent nullable decimals. The total is
        /// not summed here from the parts.
        /// </summary>
        [DataMember]
        public decimal? InvoiceGoodsServicesAmount { get; set; }
        [DataMember]
        public decimal? InvoiceFreightAmount { get; set; }
        [DataMember]
        public decimal? InvoiceTaxAmount { get; set; }
        [DataMember]
        public decimal? InvoiceTotalAmount { get; set; }
        /// <summary>
        /// InvoiceTotalAmountInbaseCurrency is a separate figure, not converted here from
        /// InvoiceTotalAmount.
        /// </summary>
        [DataMember]
        public decimal? InvoiceTotalAmountInbaseCurrency { get; set; }
        /// <summary>
        /// Tax2 through Tax4 each pair a description with a nullable value, and Tax1 follows the
        /// same pattern further down.
        /// </summary>
        [DataMember]
        public string Tax2Description { get; set; }
        [DataMember]
        public decimal? Tax2Value { get; set; }
        [DataMember]
        public string Tax3Description { get; set; }
        [DataMember]
        public decimal? Tax3Value { get; set; }
        [DataMember]
        public string Tax4Description { get; set; }
        [DataMember]
        public decimal? Tax4Value { get; set; }
        /// <summary>
        /// InvoiceDocumentId, InvoiceHeaderId and InvoiceDocEttId are separate id strings.
        /// </summary>
        [DataMember]
        public string InvoiceDocumentId { get; set; }
        [DataMember]
        public string InvoiceHeaderId { get; set; }
        [DataMember]
        public DateTime? InvoicePaidDate { get; set; }
        [DataMember]
        public string InvoiceSupplier { get; set; }
        [DataMember]
        public string InvoiceCurrency { get; set; }
        [DataMember]
        public string Tax1Description { get; set; }
        [DataMember]
        public decimal? Tax1Value { get; set; }
        [DataMember]
        public string InvoiceDocEttId { get; set; }
    }
}
