/*
 * Request contract to update an invoice recorded against an order, keyed by accounting company,
 * order number and voucher number. It carries the currency, goods and freight amounts, a tax
 * descriptor, four separate tax amounts, the invoice date, a reference, the supplier and the
 * updated document id.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class UpdateEntityInvoiceRequest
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
        public decimal? Tax1Amount { get; set; }
    }
}
