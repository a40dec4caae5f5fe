/*
 * Flat view of one accounting company: its status and type, currencies, control account codes and
 * a long set of cutoff, commit and run dates. Unlike AccCompanyDetail it nests no other contracts,
 * so serializing it writes only the values listed here.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class AccountingCompanyDetail
    {
        /// <summary>
        /// Plain bool, so an unset IsInactive is false.
        /// </summary>
        [DataMember]
        public bool IsInactive { get; set; }
        [DataMember]
        public string AccountingCompanyName { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public DateTime? ManagementStartDate { get; set; }
        [DataMember]
        public DateTime? GeneralLedgerCutOffDate { get; set; }
        /// <summary>
        /// Non-nullable enum, sent as its 0 value when unset.
        /// </summary>
        [DataMember]
        public AccountingCompanyType AccountingCompanyType { get; set; }
        [DataMember]
        public DateTime? ManagementEndDate { get; set; }
        [DataMember]
        public DateTime? PurchMgmtEndDate { get; set; }
        /// <summary>
        /// Nullable bool, so null, true and false are all possible.
        /// </summary>
        [DataMember]
        public bool? WelnerenDeleted { get; set; }
        [DataMember]
        public string BaseCurrency { get; set; }
        /// <summary>
        /// The control account members are independent strings; no format or link between them is
        /// checked here.
        /// </summary>
        [DataMember]
        public string CrewTravelCommitControlAccount { get; set; }
        [DataMember]
        public string CrewWagesCommitControlAccount { get; set; }
        [DataMember]
        public string DisbursementsCommitControlAccount { get; set; }
        [DataMember]
        public string InvoiceAccrualControlAccount { get; set; }
        [DataMember]
        public string OrderAccrualControlAccount { get; set; }
        [DataMember]
        public DateTime? PurchMgmtStartDate { get; set; }
        [DataMember]
        public DateTime? PurchaseLedgerCutOffDate { get; set; }
        [DataMember]
        public string SundryCommitControlAccount { get; set; }
        [DataMember]
        public string VesselCashCommitControlAccount { get; set; }
        /// <summary>
        /// Every date in this class is nullable, so null means no date was given rather than
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? LastPOAccrualDate { get; set; }
        [DataMember]
        public DateTime? FinancialYearStartDate { get; set; }
        [DataMember]
        public DateTime? FinancialYearEndDate { get; set; }
        [DataMember]
        public DateTime? SalesLedgerCutOffDate { get; set; }
        [DataMember]
        public DateTime? AgentsLedgerCutoffDate { get; set; }
        [DataMember]
        public DateTime? LastDepreciationRunDate { get; set; }
        [DataMember]
        public DateTime? LastInvoiceAccrualDate { get; set; }
        /// <summary>
        /// Each commit date sits apart from the control account string with the matching name;
        /// nothing here keeps the two together.
        /// </summary>
        [DataMember]
        public DateTime? CrewTravelCommitDate { get; set; }
        [DataMember]
        public DateTime? CrewWagesCommitDate { get; set; }
        [DataMember]
        public DateTime? VesselCashCommitDate { get; set; }
        [DataMember]
        public DateTime? DisbursementsCommitDate { get; set; }
        [DataMember]
        public DateTime? SundyCommitDate { get; set; }
        /// <summary>
        /// POReceivedOnly and IsMultiVesselCompany are plain bools and default to false.
        /// </summary>
        [DataMember]
        public bool POReceivedOnly { get; set; }
        [DataMember]
        public string WELNERENOwner { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public bool IsMultiVesselCompany { get; set; }
        [DataMember]
        public string LocalCurrency { get; set; }
        [DataMember]
        public string DiscountAccountId { get; set; }
    }
}
