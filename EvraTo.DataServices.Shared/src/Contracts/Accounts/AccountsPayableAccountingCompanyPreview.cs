/*
 * Gives a summary view of an accounting company for accounts payable as a data contract. It holds
 * the functional currency, ledger cut-off and financial year dates, counts of deferred, prepayment
 * and discounted invoices, and the last date of each accrual kind. It also carries the vessel,
 * management type, status and chart identifiers.
 */
using System;
using System.Runtime.Serialization;
namespace EvraTo.DataServices.Shared.Contracts.Accounts
{

    [DataContract]
    public class AccountsPayableAccountingCompanyPreview
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string FunctionalCurrency { get; set; }
        [DataMember]
        public DateTime? PurchaseLedgerCutOffDate { get; set; }
        [DataMember]
        public DateTime? SalesLedgerCutOffDate { get; set; }
        [DataMember]
        public DateTime? VesselManagementStartDate { get; set; }
        [DataMember]
        public DateTime? FinancialYearStartDate { get; set; }
        /// <summary>
        /// Unlike FinancialYearStartDate, this is a non-nullable DateTime. It reads
        /// DateTime.MinValue when the source leaves it unset, instead of null.
        /// </summary>
        [DataMember]
        public DateTime FinancialYearEndDate { get; set; }
        /// <summary>
        /// The three invoice counts are non-nullable ints that default to 0.
        /// </summary>
        [DataMember]
        public int DeferredinvoicesCount { get; set; }
        [DataMember]
        public int PrePaymentInvoicesCount { get; set; }
        /// <summary>
        /// Each Last...Accrual date is nullable, so null means no date was supplied for that
        /// accrual kind.
        /// </summary>
        [DataMember]
        public DateTime? LastPOAccrual { get; set; }
        [DataMember]
        public DateTime? LastCrwTAccrual { get; set; }
        [DataMember]
        public DateTime? LastCrwWAccrual { get; set; }
        [DataMember]
        public DateTime? LastCashAccrual { get; set; }
        [DataMember]
        public DateTime? LastDisbAccrual { get; set; }
        [DataMember]
        public DateTime? LastSDryAccrual { get; set; }
        [DataMember]
        public DateTime? LastInvAccrual { get; set; }
        [DataMember]
        public bool IsMultiVesselCompany { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string ManagementTypeDescription { get; set; }
        [DataMember]
        public string AccountingCompanyStatusDescription { get; set; }
        [DataMember]
        public string AccountingCompanyStatusId { get; set; }
        [DataMember]
        public string ChartHeaderId { get; set; }
        [DataMember]
        public int DiscountedInvoicesCount { get; set; }
        [DataMember]
        public string AccountingCompanyType { get; set; }
    }
}
