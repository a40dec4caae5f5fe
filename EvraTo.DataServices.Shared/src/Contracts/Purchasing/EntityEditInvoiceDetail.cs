using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    /// <summary>
    /// Invoice edit data with the amounts split into goods, freight, four tax figures and a total.
    /// All amounts are decimal?, so null means not supplied and is distinct from zero. Nothing in
    /// this class computes TotalAmount from the parts, so keeping it consistent is up to whoever
    /// fills it. InvoiceDate is a plain DateTime and is always sent; if it is never set, the peer
    /// receives DateTime.MinValue. JournalType is a string here, while EditInvoiceDetail uses the
    /// nullable JournalType enum for the member of the same name. The two classes therefore cannot
    /// be copied member by member without a conversion. Wire order is alphabetical by default, not
    /// source order, so Tax1Amount sitting after EttId has no effect on the message. The class does
    /// not implement IExtensibleDataObject, so members unknown to an older peer are dropped rather
    /// than carried through a round trip.
    /// </summary>
    [DataContract]
    public class EntityEditInvoiceDetail
    {
        #region properties
        /// <summary>
        /// Gets or sets the accounting company id.
        /// </summary>
        /// <value>
        /// The accounting company id.
        /// </value>
        [DataMember]
        public string AccountingCompanyId { get; set; }

        /// <summary>
        /// Gets or sets the order number.
        /// </summary>
        /// <value>
        /// The order number.
        /// </value>
        [DataMember]
        public string OrderNumber { get; set; }

        /// <summary>
        /// Gets or sets the name of the supplier.
        /// </summary>
        /// <value>
        /// The name of the supplier.
        /// </value>
        [DataMember]
        public string SupplierName { get; set; }

        /// <summary>
        /// Gets or sets the voucher number.
        /// </summary>
        /// <value>
        /// The voucher number.
        /// </value>
        [DataMember]
        public string VoucherNumber { get; set; }

        /// <summary>
        /// Gets or sets the currency.
        /// </summary>
        /// <value>
        /// The currency.
        /// </value>
        [DataMember]
        public string Currency { get; set; }

        /// <summary>
        /// Gets or sets the p oaccruals.
        /// </summary>
        /// <value>
        /// The p oaccruals.
        /// </value>
        [DataMember]
        public decimal? POAccruals { get; set; }

        /// <summary>
        /// Gets or sets the goods amount.
        /// </summary>
        /// <value>
        /// The goods amount.
        /// </value>
        [DataMember]
        public decimal? GoodsAmount { get; set; }

        /// <summary>
        /// Gets or sets the freight amount.
        /// </summary>
        /// <value>
        /// The freight amount.
        /// </value>
        [DataMember]
        public decimal? FreightAmount { get; set; }

        /// <summary>
        /// Gets or sets the tax descriptor.
        /// </summary>
        /// <value>
        /// The tax descriptor.
        /// </value>
        [DataMember]
        public InvoiceTaxDescriptor TaxDescriptor { get; set; }

        /// <summary>
        /// Gets or sets the tax2 amount.
        /// </summary>
        /// <value>
        /// The tax2 amount.
        /// </value>
        [DataMember]
        public decimal? Tax2Amount { get; set; }

        /// <summary>
        /// Gets or sets the tax3 amount.
        /// </summary>
        /// <value>
        /// The tax3 amount.
        /// </value>
        [DataMember]
        public decimal? Tax3Amount { get; set; }

        /// <summary>
        /// Gets or sets the tax4 amount.
        /// </summary>
        /// <value>
        /// The tax4 amount.
        /// </value>
        [DataMember]
        public decimal? Tax4Amount { get; set; }

        /// <summary>
        /// Gets or sets the total amount.
        /// </summary>
        /// <value>
        /// The total amount.
        /// </value>
        [DataMember]
        public decimal? TotalAmount { get; set; }

        /// <summary>
        /// Gets or sets the reference number.
        /// </summary>
        /// <value>
        /// The reference number.
        /// </value>
        [DataMember]
        public string ReferenceNumber { get; set; }

        /// <summary>
        /// Gets or sets the invoice date.
        /// </summary>
        /// <value>
        /// The invoice date.
        /// </value>
        [DataMember]
        public DateTime InvoiceDate { get; set; }

        /// <summary>
        /// Gets or sets the invoice identifier.
        /// </summary>
        /// <value>
        /// The invoice identifier.
        /// </value>
        [DataMember]
        public string InvoiceIdentifier { get; set; }

        /// <summary>
        /// Gets or sets the invoice document identifier.
        /// </summary>
        /// <value>
        /// The invoice document identifier.
        /// </value>
        [DataMember]
        public string InvoiceDocumentIdentifier { get; set; }

        /// <summary>
        /// Gets or sets the type of the journal.
        /// </summary>
        /// <value>
        /// The type of the journal.
        /// </value>
        [DataMember]
        public string JournalType { get; set; }

        /// <summary>
        /// Gets or sets the name of the invoice supplier.
        /// </summary>
        /// <value>
        /// The name of the invoice supplier.
        /// </value>
        [DataMember]
        public string InvoiceSupplierName { get; set; }

        /// <summary>
        /// Gets or sets the invoice supplier identifier.
        /// </summary>
        /// <value>
        /// The invoice supplier identifier.
        /// </value>
        [DataMember]
        public string InvoiceSupplierId { get; set; }

        /// <summary>
        /// Gets or sets the ett id.
        /// </summary>
        /// <value>
        /// The ett id.
        /// </value>
        [DataMember]
        public string EttId { get; set; }

        /// <summary>
        /// Gets or sets the tax1 amount.
        /// </summary>
        /// <value>
        /// The tax1 amount.
        /// </value>
        [DataMember]
        public decimal? Tax1Amount { get; set; }

        #endregion properties
    }
}
