/*
 * Reports slopchest account totals as non-nullable decimals, so every figure serializes as a
 * number and an unset one reads as 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.CrewOnBoard
{
    [DataContract]
    public class SlopchestAccountOverview
    {
        [DataMember]
        public decimal Balance { get; set; }
        [DataMember]
        public decimal BalanceCarryForward { get; set; }
        [DataMember]
        public decimal CommissionOnSlopchest { get; set; }
        [DataMember]
        public decimal OnChartererAccount { get; set; }
        [DataMember]
        public decimal OnOwnerAccount { get; set; }
        [DataMember]
        public decimal SoldToCrew { get; set; }
        [DataMember]
        public decimal TotalPayments { get; set; }
        [DataMember]
        public decimal TotalReceipts { get; set; }
        /// <summary>
        /// The serialized member name is the property name exactly as written, so renaming it
        /// changes the contract.
        /// </summary>
        [DataMember]
        public decimal TransferTogalley { get; set; }
    }
}
