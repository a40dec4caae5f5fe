/*
 * Gives a summary view of one accounting company as a data contract. It holds identity and status,
 * vessel management details, chart and currency settings, financial year and ledger cut-off dates,
 * the latest run dates for revaluation, accruals and depreciation, invoice counts and several
 * flags. It only carries data and has no methods.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class AccountingCompanyPreview
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }

        [DataMember]
        public string AccountingCompanyName { get; set; }

        [DataMember]
        public string AccountingCompanyStatusId { get; set; }

        [DataMember]
        public string? AccountingCompanyStatusDescription { get; set; }

        [DataMember]
        public bool IsMultiVesselCompany { get; set; }
        /// <summary>
        /// This list is nullable, so callers must check it for null before iterating.
        /// </summary>
        [DataMember]
        public List<VesManagementDetail>? VesselManagements { get; set;}
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string? ChartHeaderId { get; set; }
        [DataMember]
        public string BaseCurrency { get; set; }

        [DataMember]
        public string CoySourceLocation { get; set; }

        /// <summary>
        /// The date members in this class are nullable DateTime, so an unset date serializes as
        /// null rather than DateTime.MinValue.
        /// </summary>
        [DataMember]
		public DateTime? FinancialYearStartDate { get; set; }

		[DataMember]
		public DateTime? FinancialYearEndDate { get; set; }

		[DataMember]
		public bool IsInactive { get; set; }

		[DataMember]
		public DateTime? SalesLedgerCutOffDate { get; set; }

		[DataMember]
		public DateTime? PurchaseLedgerCutOffDate { get; set; }

		/// <summary>
		/// Both invoice counts are plain ints and read 0 when not set.
		/// </summary>
		[DataMember]
		public int DeferredInvoicesCount { get; set; }

		[DataMember]
		public int PrePaymentInvoicesCount { get; set; }

		[DataMember]
		public string AccountingCompanyType { get; set; }

		[DataMember]
		public string ChartName { get; set; }

		/// <summary>
		/// IsChartDeleted is a nullable bool, so it has three states. Null means the value was not
		/// supplied, which is separate from false.
		/// </summary>
		[DataMember]
		public bool? IsChartDeleted { get; set; }

		[DataMember]
		public DateTime? LastRevaluationDate { get; set; }

		[DataMember]
		public DateTime? LastPOAccrualDate { get; set; }

		[DataMember]
		public DateTime? LastInvAccrualDate { get; set; }

        [DataMember]
        public DateTime? LastDepreciationDate { get; set; }

        /// <summary>
        /// Amount is nullable, so null and 0 are distinct values.
        /// </summary>
        [DataMember]
		public decimal? Amount { get; set; }

		[DataMember]
		public DateTime? GeneralLedgerCutOffDate { get; set; }

		[DataMember]
		public string AccountingOffice { get; set; }

		[DataMember]
		public bool IsTravelType { get; set; }

		[DataMember]
		public bool IsAPSupplierGroup { get; set; }

		[DataMember]
		public string HomeServer { get; set; }

		[DataMember]
		public bool IncludeMonthlyDistrReport { get; set; }

		[DataMember]
		public string CoyLocalCurr { get; set; }
    }
}
