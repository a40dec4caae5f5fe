/*
 * Summarizes a vessel's cash account as payment categories, totals, receipts, carried balance and
 * closing balance in one serializable contract.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.CrewOnBoard
{
    [DataContract]
    public class CashAccountOverview
    {
        [DataMember]
        public decimal CashAdvanceToCrew { get; set; }
        [DataMember]
        public decimal CashPurchases { get; set; }
        [DataMember]
        public decimal CashReturnedToSpecifyParty { get; set; }
        [DataMember]
        public decimal Others { get; set; }
        [DataMember]
        public decimal Provisions { get; set; }
        [DataMember]
        public decimal SlopchestPurchases { get; set; }
        [DataMember]
        public decimal WelfarePurchases { get; set; }
        /// <summary>
        /// TotalPayments, TotalReceipts and Balance are plain settable values. The class computes
        /// none of them, so any relation to the category amounts is left to the code that fills it.
        /// </summary>
        [DataMember]
        public decimal TotalPayments { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public decimal BalanceCarryForward { get; set; }
        [DataMember]
        public decimal TotalReceipts { get; set; }
        [DataMember]
        public decimal Balance { get; set; }
        [DataMember]
        public decimal CommissionOnSlopchest { get; set; }
        [DataMember]
        public decimal TransferToWelfare { get; set; }
        [DataMember]
        public decimal CashToOffsigners { get; set; }
    }
}
