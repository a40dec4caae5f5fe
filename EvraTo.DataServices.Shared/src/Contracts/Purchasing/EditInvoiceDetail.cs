using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    /// <summary>
    /// Invoice edit data with vessel, supplier, amounts and document references. The goods,
    /// freight, packaging, tax, total and accrual amounts are decimal?, so null means not supplied
    /// and differs from zero. Nothing here derives TotalAmount from the parts. InvoiceDate is a
    /// plain DateTime and is always serialized; if it is never set, the peer receives
    /// DateTime.MinValue. JournalType is a nullable enum here but a string in
    /// EntityEditInvoiceDetail, so copying between the two needs a conversion. A null here means no
    /// journal type was given. IsProformaInv is bool? and has three states. SupplierId and
    /// InvoiceSupplierId are separate members, and nothing here keeps them equal. Properties are
    /// serialized under their names in alphabetical order, not source order. The class does not
    /// implement IExtensibleDataObject, so members an older peer does not know are dropped on a
    /// round trip. Deserialization does not run constructors, so a default added as an initializer
    /// will not apply to incoming messages.
    /// </summary>
    [DataContract]
    public class EditInvoiceDetail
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
        /// Gets or sets the name of the vessel.
        /// </summary>
        /// <value>
        /// The name of the vessel.
        /// </value>
        [DataMember]
        public string VesselName { get; set; }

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
        public JournalType? JournalType { get; set; }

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
        /// Gets or sets the project.
        /// </summary>
        /// <value>
        /// The project.
        /// </value>
        [DataMember]
        public string Project { get; set; }

        /// <summary>
        /// Gets or sets the packaging amount.
        /// </summary>
        /// <value>
        /// The packaging amount.
        /// </value>
        [DataMember]
        public decimal? PackagingAmount { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is proforma inv.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is proforma inv; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool? IsProformaInv { get; set; }

        /// <summary>
        /// Gets or sets the invoice document ett identifier.
        /// </summary>
        /// <value>
        /// The invoice document ett identifier.
        /// </value>
        [DataMember]
        public string InvoiceDocEttId { get; set; }

        /// <summary>
        /// Gets or sets the supplier identifier.
        /// </summary>
        /// <value>
        /// The supplier identifier.
        /// </value>
        [DataMember]
        public string SupplierId { get; set; }

        #endregion properties
    }
}
