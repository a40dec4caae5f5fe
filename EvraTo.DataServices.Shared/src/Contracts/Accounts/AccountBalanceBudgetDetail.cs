/*
 * Holds one account's budget for a given year, with an optional start date, end date and amount,
 * as a data contract for serialization.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class AccountBalanceBudgetDetail
    {
        [DataMember]
        public string AccountID { get; set; }
        [DataMember]
        public int Year { get; set; }
        [DataMember]
        public DateTime? BudgetStart { get; set; }
        [DataMember]
        public DateTime? BudgetEnd { get; set; }
        [DataMember]
        public decimal? Budget { get; set; }
    }
}
