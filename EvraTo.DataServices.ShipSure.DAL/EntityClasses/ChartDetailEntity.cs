/*
 * LLBLGen Pro entity for chart detail rows in which every field, including flag-like columns, is a
 * string. Turning one into a ChartDetail means parsing these strings.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.DataServices.ShipSure.DAL.EntityClasses
{
    public class ChartDetailEntity : EntityBase2
    {
        public string AccId { get; set; }
        public string BdpId { get; set; }
        public string ChdAuxClaims { get; set; }
        public string ChdAuxGen1 { get; set; }
        public string ChdAuxNationality { get; set; }
        public string ChdAuxRank { get; set; }
        public string ChdAuxSeasonal { get; set; }
        public string ChdAuxVessel { get; set; }
        public string ChdAuxgen3 { get; set; }
        /// <summary>
        /// Flag columns like this one are strings here, so nothing here restricts their values.
        /// </summary>
        public string ChdBank { get; set; }
        public string ChdBudget { get; set; }
        public string ChdCrewAcc { get; set; }
        public string ChdDeprecType { get; set; }
        public string ChdFixedAsset { get; set; }
        public string ChdId { get; set; }
        public string ChdInactive { get; set; }
        public string ChdPo { get; set; }
        public string ChdRechargeable { get; set; }
        public string ChdRevalEx { get; set; }
        public string ChdSpare3 { get; set; }
        public string ChdTcharter { get; set; }
        public string ChdVesSubAcc { get; set; }
        public string ChhId { get; set; }
        public string ChtalteFen { get; set; }
        public string CurId { get; set; }
        public string ChdPosting { get; set; }
        public string ChdDesc { get; set; }
        public string ChdParent { get; set; }
        public string ChdType { get; set; }
        public string ChdCurrType { get; set; }
    }
}
