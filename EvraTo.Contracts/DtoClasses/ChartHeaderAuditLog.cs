/*
 * Data contract for one audit entry of a chart header. It holds the same kinds of account settings
 * as ChartHeader, but as flat strings named with an Acc suffix instead of a Chh prefix, plus
 * update fields. It has no typed account objects and no methods, and only the ChartHeaderId string
 * ties it to a header.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class ChartHeaderAuditLog
    {
        /// <summary>
        /// Not every ChartHeader field has a member here: there is none for ChhStock,
        /// ChhAccPackaging, ChhAccEarlyDiscount, ChhAccnonApprPurchase, ChhAccnonApprSales,
        /// ChhAccInterCmpBnkAcc, ChhPurchasePriceVariance, ChhUnrealizedGainLoss, ChhCharttype,
        /// ChhDeleted or ChhRebuildRequired.
        /// </summary>
        [DataMember]
        public string AccrChargesAcc { get; set; }
        [DataMember]
        public string AccrVoyExpAcc { get; set; }
        [DataMember]
        public string AccrWagesAcc { get; set; }
        [DataMember]
        public string AgentAccrAcc { get; set; }
        [DataMember]
        public string AgentsAcc { get; set; }
        [DataMember]
        public string AgentSuspenseAcc { get; set; }
        /// <summary>
        /// Nullable like ChartHeader.ChhBudgetSuff, so null and zero stay distinct.
        /// </summary>
        [DataMember]
        public int? BudgetSuff { get; set; }
        [DataMember]
        public string BudgetSuffE { get; set; }
        [DataMember]
        public string BudgetSuffL { get; set; }
        [DataMember]
        public string BudgetSuffS { get; set; }
        [DataMember]
        public string BunkerInvAcc { get; set; }
        [DataMember]
        public string BunkerUsageAcc { get; set; }
        [DataMember]
        public string CashAccrAcc { get; set; }
        [DataMember]
        public string ChargesAcc { get; set; }
        /// <summary>
        /// String copy of the header identifier. ChhDesc just below keeps ChartHeader's Chh prefix,
        /// unlike every other member.
        /// </summary>
        [DataMember]
        public string ChartHeaderId { get; set; }
        [DataMember]
        public string ChhDesc { get; set; }
        [DataMember]
        public string ClearCobAcc { get; set; }
        [DataMember]
        public string ClientRechargeAcc { get; set; }
        [DataMember]
        public string CoyGroup { get; set; }
        [DataMember]
        public string CoyType { get; set; }
        [DataMember]
        public string CreditorsAcc { get; set; }
        [DataMember]
        public string CrwIntermediaryAcc { get; set; }
        [DataMember]
        public string CrwtAccrAcc { get; set; }
        [DataMember]
        public string CrwwAccrAcc { get; set; }
        [DataMember]
        public string DebtorControlAcc { get; set; }
        [DataMember]
        public string DebtorsAcc { get; set; }
        [DataMember]
        public string DisbAccrAcc { get; set; }
        [DataMember]
        public string EntitySuspenseAcc { get; set; }
        [DataMember]
        public string ExchDiffAcc { get; set; }
        [DataMember]
        public string FreightAcc { get; set; }
        [DataMember]
        public string GroupCrControlAcc { get; set; }
        [DataMember]
        public string GroupDrControlAcc { get; set; }
        [DataMember]
        public string GroupRechargeAcc { get; set; }
        [DataMember]
        public string InvAccrAcc { get; set; }
        [DataMember]
        public string LubOilInvAcc { get; set; }
        [DataMember]
        public string OrdAccrAcc { get; set; }
        [DataMember]
        public string PaintInvAcc { get; set; }
        [DataMember]
        public string PfPayablesAcc { get; set; }
        /// <summary>
        /// Byte, range 0 to 255, the same type as ChartHeader.ChhRenumber.
        /// </summary>
        [DataMember]
        public byte Renumber { get; set; }
        [DataMember]
        public string RetEarnAcc { get; set; }
        /// <summary>
        /// Non-nullable value type, so it can never be null.
        /// </summary>
        [DataMember]
        public Guid Rowguid { get; set; }
        [DataMember]
        public string SafetyServiceAcc { get; set; }
        [DataMember]
        public string SafetyStoresAcc { get; set; }
        [DataMember]
        public string SuffEDesc { get; set; }
        [DataMember]
        public string SuffLDesc { get; set; }
        [DataMember]
        public string SuffSDesc { get; set; }
        [DataMember]
        public string SundryAccrAcc { get; set; }
        [DataMember]
        public string Tax1Acc { get; set; }
        [DataMember]
        public string Tax2Acc { get; set; }
        [DataMember]
        public string Tax3Acc { get; set; }
        /// <summary>
        /// Update is a plain string with no set of values enforced here. UpdateDate beside it is
        /// separate from UpdatedOn below, and neither is nullable, so an unset one holds
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public string Update { get; set; }
        [DataMember]
        public DateTime UpdateDate { get; set; }
        /// <summary>
        /// UpdatedBy and UserName are separate strings, and nothing here requires them to match.
        /// </summary>
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public DateTime UpdatedOn { get; set; }
        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public string VatInAcc { get; set; }
        [DataMember]
        public string VatOutAcc { get; set; }
        [DataMember]
        public string VesselCashAcc { get; set; }
        [DataMember]
        public string VesselRechargeAcc { get; set; }
        [DataMember]
        public string VoyagesIpAcc { get; set; }
    }
}
