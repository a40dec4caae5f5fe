using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    /// <summary>
    /// One voucher row. NumberOfLines and IsChildVoucher are not nullable, so if omitted they
    /// arrive as 0 and false, which cannot be told from real values. Null dates mean not set.
    /// CreatedBy and CreatedById are separate members and are not reconciled.
    /// </summary>
    [DataContract]
    public class VoucherSummary
    {
        /// <summary>
        /// Gets or Sets Voucher Id, csv or pc voucher id
        /// </summary>
        [DataMember] public string VoucherId { get; set; }
        /// <summary>
        /// Gets or Sets Journal Type Description
        /// </summary>
        [DataMember] public string JournalTypeDescription { get; set; }
        /// <summary>
        /// Gets or Sets Journal Type id
        /// </summary>
        [DataMember] public string JournalTypeId { get; set; }
        /// <summary>
        /// Gets or Sets Number of lines
        /// </summary>
        [DataMember] public int NumberOfLines { get; set; }
        /// <summary>
        /// Gets or Sets Date Entered
        /// </summary>
        [DataMember] public Nullable<DateTime> DateEntered { get; set; }
        /// <summary>
        /// Gets or Sets CreatedBy user name
        /// </summary>
        [DataMember] public string CreatedBy { get; set; }
        /// <summary>
        /// Gets or Sets Created By Id
        /// </summary>
        [DataMember] public string CreatedById { get; set; }
        /// <summary>
        /// Gets or Sets UpdatedDate
        /// </summary>
        [DataMember] public Nullable<DateTime> UpdatedDate { get; set; }
        /// <summary>
        /// Gets or Sets UpdatedBy
        /// </summary>
        [DataMember] public string UpdatedBy { get; set; }
        /// <summary>
        /// Gets or Sets UserRole
        /// </summary>
        [DataMember] public string UserRole { get; set; }
        /// <summary>
        /// Gets or Sets Accounting Company Id
        /// </summary>
        [DataMember] public string CoyId { get; set; }
        /// <summary>
        /// gets or Sets Vessel Name
        /// </summary>
        [DataMember] public string VesselName { get; set; }
        /// <summary>
        /// Gets or Sets Accounting Company Name
        /// </summary>
        [DataMember] public string AccountingCompanyName { get; set; }
        /// <summary>
        /// Gets or Sets RejectionReason
        /// </summary>
        [DataMember] public string RejectionReason { get; set; }
        /// <summary>
        /// Get or Sets IsChildVoucher
        /// </summary>
        [DataMember] public Boolean IsChildVoucher { get; set; }
    }
}
