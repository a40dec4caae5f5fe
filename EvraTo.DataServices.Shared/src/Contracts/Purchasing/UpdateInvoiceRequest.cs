/*
 * Request contract to update an order's invoice, keyed by accounting company, order number and
 * voucher number. It carries the currency, goods, freight and packaging amounts, a tax descriptor,
 * tax amounts 2 to 4, the invoice date, a reference, the supplier, the updated document id and an
 * optional proforma flag.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class UpdateInvoiceRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }

        [DataMember]
        public string OrderNumber { get; set; }

        [DataMember]
        public string VoucherNumber { get; set; }

        [DataMember]
        public string Currency { get; set; }

        [DataMember]
        public decimal? GoodsAmount { get; set; }

        [DataMember]
        public decimal? FreightAmount { get; set; }

        [DataMember]
        public InvoiceTaxDescriptor TaxDescriptor { get; set; }

        [DataMember]
        public string UpdatedInvoiceDocumentId { get; set; }

        [DataMember]
        public decimal? Tax2Amount { get; set; }

        [DataMember]
        public decimal? Tax3Amount { get; set; }

        [DataMember]
        public decimal? Tax4Amount { get; set; }

        /// <summary>
        /// InvoiceDate is not nullable, so a request that never sets it carries DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime InvoiceDate { get; set; }

        [DataMember]
        public string ReferenceNumber { get; set; }

        [DataMember]
        public string InvoiceSupplierId { get; set; }

        [DataMember]
        public decimal? PackagingAmount { get; set; }

        [DataMember]
        public bool? IsProformaInv { get; set; }
    }
}
