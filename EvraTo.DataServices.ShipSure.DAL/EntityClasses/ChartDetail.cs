/*
 * A plain class, not an entity, that carries the same chart detail names as ChartDetailEntity but
 * with typed values: bytes, bools, ints, a float, a DateTime and a VoyageGroupTypeEnum. Because
 * ChartDetailEntity declares most of these as strings, copying between the two needs a conversion
 * for each field.
 */
using System;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.DataServices.ShipSure.DAL.EntityClasses
{
    public class ChartDetail
    {
        /// <summary>
        /// Nullable byte columns distinguish an unset value from 0.
        /// </summary>
        public byte? ChdAuxClaims { get; set; }
        public byte? ChdAuxGen1 { get; set; }
        public byte? ChdAuxNationality { get; set; }
        public byte? ChdAuxRank { get; set; }
        public byte? ChdAuxSeasonal { get; set; }
        public byte? ChdAuxVessel { get; set; }
        public byte? ChdAuxgen3 { get; set; }
        public string ChdCurrType { get; set; }
        public string AccId { get; set; }
        public string CurId { get; set; }
        public string BdpId { get; set; }
        public int? ChdAccOrder { get; set; }
        public int? ChdAccReportLevel { get; set; }
        public int? ChdAccReportSeq { get; set; }
        public bool? ChdAccTaxOut { get; set; }
        public string ChdAltRevalAccount { get; set; }
        public byte? ChdAux { get; set; }
        public byte? ChdAuxgen2 { get; set; }
        /// <summary>
        /// Non-nullable byte columns such as this default to 0 when not set, so 0 and missing look
        /// the same.
        /// </summary>
        public byte ChdBank { get; set; }
        public byte ChdBudget { get; set; }
        public byte? ChdBudgetSuff { get; set; }
        public byte? ChdBudNode { get; set; }
        public string ChdCalcType { get; set; }
        public byte ChdCrewAcc { get; set; }
        public string ChdCrewSpecificAccountType { get; set; }
        public byte? ChdDebtorsAcc { get; set; }
        public string ChdDeprecAccumAcc { get; set; }
        public string ChdDeprecChgAcc { get; set; }
        /// <summary>
        /// Stored as float?, so arithmetic with decimal amounts needs an explicit cast, since C#
        /// has no implicit float-to-decimal conversion.
        /// </summary>
        public float? ChdDeprecRate { get; set; }
        public string ChdDeprecType { get; set; }
        public string ChdDesc { get; set; }
        public string ChdDescRep { get; set; }
        public byte? ChdExcptCost { get; set; }
        public byte ChdFixedAsset { get; set; }
        public string ChdFixedAssetRollClearOpeningBalanceAccount { get; set; }
        public byte? ChdHfmc1 { get; set; }
        public byte? ChdHfmc3 { get; set; }
        public string ChdId { get; set; }
        public byte ChdInactive { get; set; }
        public bool? ChdIntercompany { get; set; }
        public int? ChdLevel { get; set; }
        public bool? ChdMgaOpeningClosingAcc { get; set; }
        public string ChdMgaOpeningClosingId { get; set; }
        public bool? ChdNotSubjectToDepreciation { get; set; }
        public byte? ChdOtherBudNode { get; set; }
        public string ChdParent { get; set; }
        public byte ChdPo { get; set; }
        public string ChdPosting { get; set; }
        public byte? ChdPrepayment { get; set; }
        public byte ChdRechargeable { get; set; }
        public byte ChdRevalEx { get; set; }
        public byte? ChdSalesInvAcc { get; set; }
        public int? ChdSeq { get; set; }
        public string ChdSname { get; set; }
        public byte ChdSpare3 { get; set; }
        public string ChdSpare4 { get; set; }
        public byte ChdTcharter { get; set; }
        public string ChdType { get; set; }
        public string ChdUpdatedBy { get; set; }
        /// <summary>
        /// Non-nullable, so an unset date reads as DateTime.MinValue.
        /// </summary>
        public DateTime ChdUpdatedOn { get; set; }
        public byte? ChdValidForStock { get; set; }
        public byte ChdVesSubAcc { get; set; }
        /// <summary>
        /// A nullable enum, so null means no group is set.
        /// </summary>
        public VoyageGroupTypeEnum? ChdVoyAccGroup { get; set; }
        public byte ChtalteFen { get; set; }
        public string ChhId { get; set; }
        public bool? IsFixedAssetAccumulatedDepreciation { get; set; }
        public bool? IsFixedAssetDepreciationCharge { get; set; }
        public bool? IsFixedAssetRollAndClearTransfer { get; set; }
        public bool? MgashipAccount { get; set; }
        /// <summary>
        /// A plain bool that defaults to false, so an unset value means the account cannot be
        /// marked inactive.
        /// </summary>
        public bool CanMarkAccInactive { get; set; }
    }
}
