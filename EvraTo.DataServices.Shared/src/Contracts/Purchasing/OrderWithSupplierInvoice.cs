using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    /// <summary>
    /// class is used to get the supplier invoice detail for an order.
    /// </summary>
    [DataContract]
    public class OrderWithSupplierInvoice
    {
        /// <summary>
        /// Gets or sets the journal type
        /// </summary>
        [DataMember]
        public JournalType JournalType { get; set; }

        /// <summary>
        /// Gets or sets the invoice voucher number
        /// </summary>
        [DataMember]
        public string InvoiceVoucherNumber { get; set; }

        /// <summary>
        /// Gets or sets the Co Id
        /// </summary>
        [DataMember]
        public string CoyId { get; set; }

        /// <summary>
        /// Gets or sets the order number
        /// </summary>
        [DataMember]
        public string OrderNo { get; set; }

        /// <summary>
        /// Gets or sets the invoice date
        /// </summary>
        [DataMember]
        public DateTime InvoiceDate { get; set; }

        /// <summary>
        /// Gets or sets the supplier reference number
        /// </summary>
        [DataMember]
        public string SupplierReferenceNumber { get; set; }

        /// <summary>
        /// Gets or sets the invoice status
        /// </summary>
        [DataMember]
        public string InvoiceStatus { get; set; }

        /// <summary>
        /// Gets or sets the invoice status code
        /// </summary>
        [DataMember]
        public int InvoiceStatusCode { get; set; }

        /// <summary>
        /// Gets or sets the last updated date
        /// </summary>
        [DataMember]
        public DateTime? LastUpdatedDate { get; set; }

        /// <summary>
        /// Gets or sets the invoice good and service amount
        /// </summary>
        [DataMember]
        public decimal? InvoiceGoodsServicesAmount { get; set; }

        /// <summary>
        /// Gets or sets the invoice freight amount
        /// </summary>
        [DataMember]
        public decimal? InvoiceFreightAmount { get; set; }

        /// <summary>
        /// Gets or sets the invoice tax amount
        /// </summary>
        [DataMember]
        public decimal? InvoiceTaxAmount { get; set; }

        /// <summary>
        /// Gets or sets the invoice total amount
        /// </summary>
        [DataMember]
        public decimal? InvoiceTotalAmount { get; set; }

        /// <summary>
        /// Gets or sets the invoice total amount in base currency
        /// </summary>
        [DataMember]
        public decimal? InvoiceTotalAmountInbaseCurrency { get; set; }

        /// <summary>
        /// Gets or sets the description of tax2.
        /// </summary>
        [DataMember]
        public string Tax2Description { get; set; }

        /// <summary>
        /// Gets or sets the tax2 value.
        /// </summary>
        [DataMember]
        public decimal? Tax2Value { get; set; }

        /// <summary>
        /// Gets or sets the description of tax3.
        /// </summary>
        [DataMember]
        public string Tax3Description { get; set; }

        /// <summary>
        /// Gets or sets the tax3 value.
        /// </summary>
        [DataMember]
        public decimal? Tax3Value { get; set; }

        /// <summary>
        /// Gets or sets the description of tax4.
        /// </summary>
        [DataMember]
        public string Tax4Description { get; set; }

        /// <summary>
        /// Gets or sets the tax4 value.
        /// </summary>
        [DataMember]
        public decimal? Tax4Value { get; set; }

        /// <summary>
        /// Gets or sets the invoice document Identifier
        /// </summary>
        [DataMember]
        public string InvoiceDocumentId { get; set; }

        /// <summary>
        /// Gets or sets the invoice header Identifier
        /// </summary>
        [DataMember]
        public string InvoiceHeaderId { get; set; }

        /// <summary>
        /// Gets or sets the invoice paid date
        /// </summary>
        [DataMember]
        public DateTime? InvoicePaidDate { get; set; }

        /// <summary>
        /// Gets or sets the invoice supplier
        /// </summary>
        [DataMember]
        public string InvoiceSupplier { get; set; }

        /// <summary>
        /// Gets or sets the invoice currency
        /// </summary>
        [DataMember]
        public string InvoiceCurrency { get; set; }

        /// <summary>
        /// Gets or sets the invoice supplier identifier
        /// </summary>
        [DataMember]
        public string InvoiceSupplierId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether invoice can be deleted
        /// </summary>
        [DataMember]
        public bool CanInvDelete { get; set; }

        /// <summary>
        /// Gets or sets the invoice packaging amount.
        /// </summary>
        [DataMember]
        public decimal? InvoicePackagingAmount { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is proforma invoice
        /// </summary>
        [DataMember]
        public bool? IsProformaInv { get; set; }

        /// <summary>
        /// Gets or sets the entity type indentifier
        /// </summary>
        [DataMember]
        public string EttId { get; set; }
    }
}
