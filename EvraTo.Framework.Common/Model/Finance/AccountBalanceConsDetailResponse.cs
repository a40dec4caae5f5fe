/*
 * Serializable account row for a balance view. It holds the account id, type and description, the
 * currency id and currency type, a nullable base balance, a chart sequence number, budget data and
 * the applicable auxiliaries.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Accounts;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class AccountBalanceConsDetailResponse
    {
        [DataMember]
        public AccountBalanceBudgetDetail BudgetData { get; set; }
        [DataMember]
        public string AccountID { get; set; }
        [DataMember]
        public string AccountType { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
        [DataMember]
        public ApplicableAccountAuxiliaries ApplicableAccountAuxiliaries { get; set; }
        /// <summary>
        /// Null when no balance is supplied, which is not the same as a zero balance.
        /// </summary>
        [DataMember]
        public decimal? BaseBalance { get; set; }
        /// <summary>
        /// Non-nullable, so it reads as 0 when unset.
        /// </summary>
        [DataMember]
        public int ChartDetailSequence { get; set; }
        [DataMember]
        public string CurrencyType { get; set; }
    }
}
