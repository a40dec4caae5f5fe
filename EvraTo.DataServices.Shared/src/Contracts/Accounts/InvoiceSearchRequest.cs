using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    /// <summary>
    /// Filter set for an invoice search. A null filter is treated as not sent, while an empty
    /// string is still a value, so clear a filter by setting null. The From and To pairs for dates
    /// and for amounts are independent, and this type does not require From to be at most To.
    /// FromAmount and ToAmount are double, while the amounts returned are decimal. IsFetchAccounts
    /// is a plain bool, so omitting it sends false. ComparatorStatus may arrive null rather than
    /// empty.
    /// </summary>
    [DataContract]
    public class InvoiceSearchRequest
    {
        /// <summary>
        /// Gets or sets voucher Number
        /// </summary>
        [DataMember] public string VoucherNumber { get; set; }
        /// <summary>
        /// Gets or sets supplier reference number
        /// </summary>
        [DataMember] public string SupplierReferenceNumber { get; set; }
        /// <summary>
        /// Gets or sets invoice status 
        /// </summary>
        [DataMember] public string InvoiceStatusCodeId { get; set; }
        /// <summary>
        /// Gets or sets vessel ID
        /// </summary>
        [DataMember] public string VesselId { get; set; }
        /// <summary>
        /// Gets or sets supplier ID
        /// </summary>
        [DataMember] public string SupplierId { get; set; }
        /// <summary>
        /// Gets or sets accounting company ID
        /// </summary>
        [DataMember] public string AccountingCompanyId { get; set; }
        /// <summary>
        /// Gets or sets order number
        /// </summary>
        [DataMember] public string OrderNumber { get; set; }
        /// <summary>
        /// Gets or sets supplier invoice date from 
        /// </summary>
        [DataMember] public Nullable<DateTime> SupplierInvoiceDateFrom { get; set; }
        /// <summary>
        /// Gets or sets supplier invoice date To
        /// </summary>
        [DataMember] public Nullable<DateTime> SupplierInvoiceDateTo { get; set; }
        /// <summary>
        /// Gets or Sets Inv Comparator Status
        /// </summary>
        [DataMember] public List<InvoiceComparatorStatus> ComparatorStatus { get; set; }
        /// <summary>
        /// Gets or Sets UserMenuItemType
        /// </summary>
        [DataMember] public Nullable<UserMenuItemType> UserMenuItemType { get; set; }
        /// <summary>
        /// Gets or Sets OfficeIdentifier
        /// </summary>
        [DataMember] public string OfficeIdentifier { get; set; }
        /// <summary>
        /// Gets or Sets IsFetchAccount
        /// </summary>
        [DataMember] public bool IsFetchAccounts { get; set; }
        /// <summary>
        /// Gets or Sets FromAmount
        /// </summary>
        [DataMember] public Nullable<double> FromAmount { get; set; }
        /// <summary>
        /// Gets or Sets ToAmount
        /// </summary>
        [DataMember] public Nullable<double> ToAmount { get; set; }
        /// <summary>
        /// Gets or Sets Menu Item 
        /// </summary>
        [DataMember] public Nullable<Int32> MenuItem { get; set; }
        /// <summary>
        /// Gets and Sets InputID 
        /// </summary>
        [DataMember] public string InputId { get; set; }
        /// <summary>
        /// Gets or Sets PayMethod
        /// </summary>
        [DataMember] public string PayMethod { get; set; }
        /// <summary>
        /// Gets or Sets IsProforma
        /// </summary>
        [DataMember] public Nullable<bool> IsProforma { get; set; }
        /// <summary>
        /// Gets or Sets Order/Project No
        /// </summary>
        [DataMember] public string OrderProjectNo { get; set; }
    }
}
