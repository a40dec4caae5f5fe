/*
 * Reports the welfare account's carry-forward, receipts, payments and balance as non-nullable
 * decimals, so unset values read as 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.CrewOnBoard
{
    [DataContract]
    public class WelfareAccountOverview
    {
        [DataMember]
        public decimal BalanceCarryForward { get; set; }
        [DataMember]
        public decimal TotalReceipts { get; set; }
        [DataMember]
        public decimal TotalPayments { get; set; }
        [DataMember]
        public decimal Balance { get; set; }
    }
}
