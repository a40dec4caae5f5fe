/*
 * Lists, for one CoyId, the accounting company and vessel names together with a set of nullable
 * dates: ledger cut-off dates, financial year start and end, and the last reval date. A null date
 * means no date is held, which is different from DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class PeriodEndProcessOverviewResponse
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string AccountingCompanyName { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public DateTime? GenerealLedgerCutOfDate { get; set; }
        [DataMember]
        public DateTime? PurchaseLedgerCutOfDate { get; set; }
        [DataMember]
        public DateTime? AgentLedgerCutOfDate { get; set; }
        [DataMember]
        public DateTime? FinancialYearStartDate { get; set; }
        [DataMember]
        public DateTime? FinancialYearEndDate { get; set; }
        [DataMember]
        public DateTime? LastRevalDate { get; set; }
        [DataMember]
        public DateTime? SalesLedgerCutOfDate { get; set; }
    }
}
