using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    /// <summary>
    /// One row of an invoice search result. SupplierInvoiceDate and the four amounts are not
    /// nullable, so a row the server leaves unset arrives as DateTime.MinValue or 0 and cannot be
    /// told from a real zero. LocalAmount is in Currency. BaseAmount, BaseAmountInUSD and
    /// AmountInGrpCurr are separate figures filled by the server, and nothing here derives one from
    /// another. JournalType is an enum sent by member name, so both ends need the same member list.
    /// </summary>
    [DataContract]
    public class InvoiceSearchResponse
    {
        /// <summary>
        /// Gets or sets JournalType
        /// </summary>
        [DataMember] public JournalType JournalType { get; set; }
        /// <summary>
        /// Gets or  sets Accounting Company 
        /// </summary>
        [DataMember] public string AccountingCompanyId { get; set; }
        /// <summary>
        /// Gets or sets InvoiceHeader Id
        /// </summary>
        [DataMember] public string InvoiceHeaderId { get; set; }
        /// <summary>
        /// Gets or sets VoucherNumber
        /// </summary>
        [DataMember] public string VoucherNumber { get; set; }
        /// <summary>
        /// Gets or sets SupplierInvoiceDate
        /// </summary>
        [DataMember] public DateTime SupplierInvoiceDate { get; set; }
        /// <summary>
        /// Gets or sets SupplierReference
        /// </summary>
        [DataMember] public string SupplierReference { get; set; }
        /// <summary>
        /// Gets and Sets InvoiceStatusUpdated
        /// </summary>
        [DataMember] public Nullable<DateTime> InvoiceStatusUpdated { get; set; }
        /// <summary>
        /// Gets or Sets LocalAmount
        /// </summary>
        [DataMember] public decimal LocalAmount { get; set; }
        /// <summary>
        /// Gets or Sets BaseAmount in AcCpc currency
        /// </summary>
        [DataMember] public decimal BaseAmount { get; set; }
        /// <summary>
        /// Gets or Sets BaseAmount in USD
        /// </summary>
        [DataMember] public decimal BaseAmountInUSD { get; set; }
        /// <summary>
        /// Gets or sets Currency
        /// </summary>
        [DataMember] public string Currency { get; set; }
        /// <summary>
        /// Gets or Sets Invoice Status
        /// </summary>
        [DataMember] public string InvoiceStatusCodeName { get; set; }
        /// <summary>
        /// Gets or Sets InvoiceComparatorId
        /// </summary>
        [DataMember] public string InvoiceComparatorId { get; set; }
        /// <summary>
        /// Gets or Sets InvoiceDocumentId
        /// </summary>
        [DataMember] public string InvoiceDocumentId { get; set; }
        /// <summary>
        /// Gets or Sets Vessel Name
        /// </summary>
        [DataMember] public string VesselName { get; set; }
        /// <summary>
        /// Gets or Sets Supplier Name
        /// </summary>
        [DataMember] public string SupplierName { get; set; }
        /// <summary>
        /// Gets or Sets Is Proforma
        /// </summary>
        [DataMember] public Nullable<bool> IsProforma { get; set; }
        /// <summary>
        /// Gets or Sets ETT ID
        /// </summary>
        [DataMember] public string EttId { get; set; }
        /// <summary>
        /// Gets or Sets Amount in Group Currency
        /// </summary>
        [DataMember] public decimal AmountInGrpCurr { get; set; }
        /// <summary>
        /// Gets or Sets OrderProject Description
        /// </summary>
        [DataMember] public string OrderProjectDescription { get; set; }
    }
}
