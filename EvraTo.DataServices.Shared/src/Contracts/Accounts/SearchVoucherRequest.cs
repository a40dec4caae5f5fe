using System;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    /// <summary>
    /// No [DataContract], so all public properties are serialised. Null dates and JournalType mean
    /// no filter. AccountingCompanyType is not nullable and defaults to its zero member.
    /// </summary>
    public class SearchVoucherRequest
    {
        /// <summary>
        /// Gets or Sets Accounting Company Id
        /// </summary>
        public string AccountingCompanyId { get; set; }
        /// <summary>
        /// Gets or Sets csv or PC voucher no
        /// </summary>
        public string VoucherNumber { get; set; }
        /// <summary>
        /// Gets or Sets Journal Type
        /// </summary>
        public JournalType? JournalType { get; set; }
        /// <summary>
        /// Gets or Sets From Date
        /// </summary>
        public DateTime? FromDate { get; set; }
        /// <summary>
        /// Gets or Sets ToDate
        /// </summary>
        public DateTime? ToDate { get; set; }
        /// <summary>
        /// Gets or Sets GL Voucher Status
        /// </summary>
        public List<GLVoucherStatus> VoucherStatus { get; set; }
        /// <summary>
        /// Gets or Sets Is Grouped By Transaction Date
        /// </summary>
        public Boolean IsGroupedByTransactionDate { get; set; }
        /// <summary>
        /// Gets or Sets AccountingCompany Type
        /// </summary>
        public AccountingCompanyType AccountingCompanyType { get; set; }
    }
}
