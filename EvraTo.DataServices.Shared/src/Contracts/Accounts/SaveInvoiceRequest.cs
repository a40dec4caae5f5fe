using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    /// <summary>
    /// Input for saving an invoice. GoodsAmount and InvoiceDate are not nullable, so if omitted
    /// they arrive as 0 and DateTime.MinValue. The freight, tax, packaging and proforma members use
    /// null for "not stated": sending GoodsAmount 100 with FreightAmount null differs from sending
    /// FreightAmount 0. IsFinalInvoice and IsB2bUser default to false.
    /// </summary>
    [DataContract]
    public class SaveInvoiceRequest
    {
        /// <summary>
        /// Gets or sets Accounting Company Id
        /// </summary>
        [DataMember] public string AccountingCompanyId { get; set; }
        /// <summary>
        /// Gets or sets Order Number
        /// </summary>
        [DataMember] public string OrderNumber { get; set; }
        /// <summary>
        /// Gets or sets SupplierId
        /// </summary>
        [DataMember] public string SupplierId { get; set; }
        /// <summary>
        /// Gets or sets Supplier Name
        /// </summary>
        [DataMember] public string SupplierName { get; set; }
        /// <summary>
        /// Gets or sets Currency Id
        /// </summary>
        [DataMember] public string CurrencyId { get; set; }
        /// <summary>
        /// Gets or sets Goods Amount
        /// </summary>
        [DataMember] public decimal GoodsAmount { get; set; }
        /// <summary>
        /// Gets or sets Freight Amount
        /// </summary>
        [DataMember] public Nullable<decimal> FreightAmount { get; set; }
        /// <summary>
        /// Gets or sets Tax2 Amount
        /// </summary>
        [DataMember] public Nullable<decimal> Tax2Amount { get; set; }
        /// <summary>
        /// Gets or sets Tax3 Amount
        /// </summary>
        [DataMember] public Nullable<decimal> Tax3Amount { get; set; }
        /// <summary>
        /// Gets or sets Tax4 Amount
        /// </summary>
        [DataMember] public Nullable<decimal> Tax4Amount { get; set; }
        /// <summary>
        /// Gets or sets Supplier Reference Number
        /// </summary>
        [DataMember] public string SupplierReferenceNumber { get; set; }
        /// <summary>
        /// Gets or sets Invoice Date
        /// </summary>
        [DataMember] public DateTime InvoiceDate { get; set; }
        /// <summary>
        /// Gets or sets Source Of Comparator
        /// </summary>
        [DataMember] public ComparatorSource Source { get; set; }
        /// <summary>
        /// Gets or sets Is Final Invoice
        /// </summary>
        [DataMember] public bool IsFinalInvoice { get; set; }
        /// <summary>
        /// Gets or sets Is B2B User
        /// </summary>
        [DataMember] public bool IsB2bUser { get; set; }
        /// <summary>
        /// Gets or sets Packaging Amount
        /// </summary>
        [DataMember] public Nullable<decimal> PackagingAmount { get; set; }
        /// <summary>
        /// Gets or sets IsProformaInv
        /// </summary>
        [DataMember] public Nullable<Boolean> IsProformaInv { get; set; }
        /// <summary>
        /// Gets or Sets JournalTye
        /// </summary>
        [DataMember] public Nullable<JournalType> JournalType { get; set; }
        [DataMember]
        public bool IsApplicableForAccCompanyRate { get; set; }
    }
}
