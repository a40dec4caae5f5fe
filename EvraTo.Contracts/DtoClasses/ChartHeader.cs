/*
 * Data contract for one chart header record, serialized through System.Runtime.Serialization:
 * every property carries [DataMember] and the class holds no logic. Account settings appear in two
 * shapes: typed objects from ChartHeaderTypes and flat Chh-prefixed strings. The class does
 * nothing to keep the two in step, so whatever fills it decides which set is populated. Alongside
 * them are budget suffix values, company group and type, deleted and rebuild flags, and update
 * fields. No member sets a Name, so each wire element is named after its property, and renaming a
 * property changes the contract for every consumer.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.Contracts.DtoClasses.ChartHeaderTypes;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class ChartHeader
    {
        /// <summary>
        /// One of three typed account properties whose class has a member, a single AccId string.
        /// The other two are the recharge properties just below. A null here is written as a nil
        /// element, not as an empty object.
        /// </summary>
        [DataMember]
        public AccClientRecharge AccClientRecharge { get; set; }
        [DataMember]
        public AccGroupRecharge AccGroupRecharge { get; set; }
        [DataMember]
        public AccVesselRecharge AccVesselRecharge { get; set; }
        /// <summary>
        /// From here on the typed account classes have no members, so each property can only tell
        /// null from an empty instance. Any account value for them can travel only in the string
        /// properties further down.
        /// </summary>
        [DataMember]
        public AccAccruedCharges AccAccruedCharges { get; set; }
        [DataMember]
        public AccAccruedVoyExp AccAccruedVoyExp { get; set; }
        [DataMember]
        public AccAccruedWages AccAccruedWages { get; set; }
        [DataMember]
        public AccAgentAccruals AccAgentAccruals { get; set; }
        [DataMember]
        public AccAgents AccAgents { get; set; }
        [DataMember]
        public Accagentssuspense Accagentssuspense { get; set; }
        [DataMember]
        public AccBunkerInvent AccBunkerInvent { get; set; }
        [DataMember]
        public AccBunkerUsage AccBunkerUsage { get; set; }
        [DataMember]
        public Acccashaccrual Acccashaccrual { get; set; }
        [DataMember]
        public AccCharges AccCharges { get; set; }
        [DataMember]
        public AccClearCob AccClearCob { get; set; }
        [DataMember]
        public AccCreditors AccCreditors { get; set; }
        [DataMember]
        public Acccrwintermediary Acccrwintermediary { get; set; }
        [DataMember]
        public Acccrwtaccrual Acccrwtaccrual { get; set; }
        [DataMember]
        public Acccrwwaccrual Acccrwwaccrual { get; set; }
        [DataMember]
        public AccDebtorControl AccDebtorControl { get; set; }
        [DataMember]
        public AccDebtors AccDebtors { get; set; }
        [DataMember]
        public Accdisbaccrual Accdisbaccrual { get; set; }
        [DataMember]
        public AccEntitySuspense AccEntitySuspense { get; set; }
        [DataMember]
        public AccExchDiff AccExchDiff { get; set; }
        [DataMember]
        public AccFreight AccFreight { get; set; }
        [DataMember]
        public AccGroupCrcontrol AccGroupCrcontrol { get; set; }
        [DataMember]
        public AccGroupDrcontrol AccGroupDrcontrol { get; set; }
        [DataMember]
        public AccInterCmpBnkAcc AccInterCmpBnkAcc { get; set; }
        [DataMember]
        public AccInvAccr AccInvAccr { get; set; }
        [DataMember]
        public Accluboilinventory Accluboilinventory { get; set; }
        [DataMember]
        public AccNonApprovedPurch AccNonApprovedPurch { get; set; }
        [DataMember]
        public AccNonApprovedSales AccNonApprovedSales { get; set; }
        [DataMember]
        public AccOrdAccr AccOrdAccr { get; set; }
        /// <summary>
        /// The type is named AccountMasterEarlyDiscount, not Acc-prefixed like its neighbours, and
        /// the nearest string property is ChhAccEarlyDiscount.
        /// </summary>
        [DataMember]
        public AccountMasterEarlyDiscount AccountMasterEarlyDiscount { get; set; }
        [DataMember]
        public AccPackaging AccPackaging { get; set; }
        [DataMember]
        public Accpaintinventory Accpaintinventory { get; set; }
        [DataMember]
        public AccPfpayables AccPfpayables { get; set; }
        /// <summary>
        /// The string for this one is ChhPurchasePriceVariance, without the Acc infix. ChhStock and
        /// ChhUnrealizedGainLoss likewise go with AccStock and AccUnrealizedGainLoss, and all three
        /// sit among the header fields lower down rather than in the account string block.
        /// </summary>
        [DataMember]
        public AccPurchasePriceVariance AccPurchasePriceVariance { get; set; }
        [DataMember]
        public AccRetEarn AccRetEarn { get; set; }
        [DataMember]
        public Accsafetyservice Accsafetyservice { get; set; }
        [DataMember]
        public Accsafetystores Accsafetystores { get; set; }
        [DataMember]
        public Accsdryaccrual Accsdryaccrual { get; set; }
        [DataMember]
        public AccStock AccStock { get; set; }
        [DataMember]
        public Acctax1 Acctax1 { get; set; }
        [DataMember]
        public Acctax2 Acctax2 { get; set; }
        [DataMember]
        public Acctax3 Acctax3 { get; set; }
        [DataMember]
        public AccUnrealizedGainLoss AccUnrealizedGainLoss { get; set; }
        [DataMember]
        public AccVatin AccVatin { get; set; }
        [DataMember]
        public AccVatout AccVatout { get; set; }
        [DataMember]
        public Accvesselcash Accvesselcash { get; set; }
        [DataMember]
        public AccVoyagesIp AccVoyagesIp { get; set; }
        /// <summary>
        /// Flat string form of the account settings. The serializer orders members by name when no
        /// Order is set, so their order in the source has no effect on the wire.
        /// </summary>
        [DataMember]
        public string ChhAccAccruedCharges { get; set; }
        [DataMember]
        public string ChhAccAccruedVoyExp { get; set; }
        [DataMember]
        public string ChhAccAccruedWages { get; set; }
        [DataMember]
        public string ChhAccAgentAccruals { get; set; }
        [DataMember]
        public string ChhAccAgents { get; set; }
        [DataMember]
        public string ChhAccagentsuspense { get; set; }
        [DataMember]
        public string ChhAccBunkerInvent { get; set; }
        [DataMember]
        public string ChhAccBunkerUsage { get; set; }
        [DataMember]
        public string ChhAcccashaccrual { get; set; }
        [DataMember]
        public string ChhAccCharges { get; set; }
        [DataMember]
        public string ChhAccClearCob { get; set; }
        [DataMember]
        public string ChhAccClientRecharge { get; set; }
        [DataMember]
        public string ChhAccCreditors { get; set; }
        [DataMember]
        public string ChhAcccrwintermediary { get; set; }
        [DataMember]
        public string ChhAcccrwtaccrual { get; set; }
        [DataMember]
        public string ChhAcccrwwaccrual { get; set; }
        [DataMember]
        public string ChhAccDebtorControl { get; set; }
        [DataMember]
        public string ChhAccDebtors { get; set; }
        [DataMember]
        public string ChhAccdisbaccrual { get; set; }
        [DataMember]
        public string ChhAccEarlyDiscount { get; set; }
        [DataMember]
        public string ChhAccEntitySuspense { get; set; }
        [DataMember]
        public string ChhAccExchDiff { get; set; }
        [DataMember]
        public string ChhAccFreight { get; set; }
        [DataMember]
        public string ChhAccGroupCrcontrol { get; set; }
        [DataMember]
        public string ChhAccGroupDrcontrol { get; set; }
        [DataMember]
        public string ChhAccGroupRecharge { get; set; }
        [DataMember]
        public string ChhAccInterCmpBnkAcc { get; set; }
        [DataMember]
        public string ChhAccInvAccr { get; set; }
        [DataMember]
        public string ChhAccluboilinventory { get; set; }
        /// <summary>
        /// Named in a shortened form rather than after the AccNonApprovedPurch type, and
        /// ChhAccnonApprSales below follows the same pattern.
        /// </summary>
        [DataMember]
        public string ChhAccnonApprPurchase { get; set; }
        [DataMember]
        public string ChhAccnonApprSales { get; set; }
        [DataMember]
        public string ChhAccOrdAccr { get; set; }
        [DataMember]
        public string ChhAccPackaging { get; set; }
        [DataMember]
        public string ChhAccpaintinventory { get; set; }
        [DataMember]
        public string ChhAccPfpayables { get; set; }
        [DataMember]
        public string ChhAccRetEarn { get; set; }
        [DataMember]
        public string ChhAccsafetyservice { get; set; }
        [DataMember]
        public string ChhAccsafetystores { get; set; }
        [DataMember]
        public string ChhAccsdryaccrual { get; set; }
        [DataMember]
        public string ChhAcctax1 { get; set; }
        [DataMember]
        public string ChhAcctax2 { get; set; }
        [DataMember]
        public string ChhAcctax3 { get; set; }
        [DataMember]
        public string ChhAccVatin { get; set; }
        [DataMember]
        public string ChhAccVatout { get; set; }
        [DataMember]
        public string ChhAccvesselcash { get; set; }
        [DataMember]
        public string ChhAccVesselRecharge { get; set; }
        [DataMember]
        public string ChhAccVoyagesIp { get; set; }
        /// <summary>
        /// Nullable, so a null number is distinct from zero. The three ChhBudgetSuffix strings and
        /// the ChhSuffix Desc strings are set independently of it.
        /// </summary>
        [DataMember]
        public int? ChhBudgetSuff { get; set; }
        [DataMember]
        public string ChhBudgetSuffixE { get; set; }
        [DataMember]
        public string ChhBudgetSuffixL { get; set; }
        [DataMember]
        public string ChhBudgetSuffixS { get; set; }
        /// <summary>
        /// A free string: this class enforces no fixed set of chart types.
        /// </summary>
        [DataMember]
        public string ChhCharttype { get; set; }
        [DataMember]
        public string ChhCoyGroup { get; set; }
        [DataMember]
        public string ChhCoyType { get; set; }
        /// <summary>
        /// Three-state: null is distinct from false, so readers must decide how to treat a missing
        /// value. ChhRebuildRequired, by contrast, simply defaults to false.
        /// </summary>
        [DataMember]
        public bool? ChhDeleted { get; set; }
        [DataMember]
        public string ChhDesc { get; set; }
        /// <summary>
        /// String identifier. ChartHeaderAuditLog carries a ChartHeaderId string of the same type.
        /// </summary>
        [DataMember]
        public string ChhId { get; set; }
        [DataMember]
        public string ChhPurchasePriceVariance { get; set; }
        [DataMember]
        public bool ChhRebuildRequired { get; set; }
        /// <summary>
        /// A byte, so only 0 to 255 fit; it is not a bool, unlike ChhRebuildRequired beside it.
        /// </summary>
        [DataMember]
        public byte ChhRenumber { get; set; }
        [DataMember]
        public string ChhStock { get; set; }
        [DataMember]
        public string ChhSuffixEDesc { get; set; }
        [DataMember]
        public string ChhSuffixLDesc { get; set; }
        [DataMember]
        public string ChhSuffixSDesc { get; set; }
        [DataMember]
        public string ChhUnrealizedGainLoss { get; set; }
        [DataMember]
        public string ChhUpdatedBy { get; set; }
        /// <summary>
        /// Non-nullable, so an instance that never sets it holds DateTime.MinValue, and a message
        /// without this element deserializes to that default. The value carries no offset, and
        /// nothing here says whether it is local or UTC.
        /// </summary>
        [DataMember]
        public DateTime ChhUpdatedOn { get; set; }
    }
}
