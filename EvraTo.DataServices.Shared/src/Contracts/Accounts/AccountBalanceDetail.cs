/*
 * Data contract for one account's balance line. It holds identifiers and currency, nullable
 * balances in original, base, base USD and local terms, and nested budget and
 * auxiliary-applicability objects. The balances are decimal?, so a missing figure stays null
 * instead of reading as zero. ChartDetailSequence and IsVoyage are non-nullable and default to 0
 * and false.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class AccountBalanceDetail
    {
        [DataMember]
        public string AccountType { get; set; }
        [DataMember]
        public string AccountID { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string CurrencyID { get; set; }
        [DataMember]
        public decimal? OriginalBalance { get; set; }
        [DataMember]
        public decimal? BaseBalance { get; set; }
        [DataMember]
        public decimal? BaseBalanceUSD { get; set; }
        [DataMember]
        public AccountBalanceBudgetDetail BudgetData { get; set; }
        [DataMember]
        public string CurrencyType { get; set; }
        [DataMember]
        public decimal? LocalBalance { get; set; }
        [DataMember]
        public int ChartDetailSequence { get; set; }
        [DataMember]
        public ApplicableAccountAuxiliaries ApplicableAccountAuxiliaries { get; set; }
        [DataMember]
        public string MasterChartAccount { get; set; }
        [DataMember]
        public bool IsVoyage { get; set; }
    }
}
