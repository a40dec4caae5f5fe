/*
 * LLBLGen Pro entity for an account master row. Its flag-like columns are strings, the two
 * reportable flags are bools, and its chart details hang off ChartDetails.
 */
using System.Collections.Generic;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.DataServices.ShipSure.DAL.EntityClasses
{
    public class AccountMasterEntity : EntityBase2
    {
        public string AccBank { get; set; }
        public string AccBudget { get; set; }
        public string AccBudgetSuff { get; set; }
        public string AccChartRoot { get; set; }
        public string AccCrewAcc { get; set; }
        public string AccFixedAsset { get; set; }
        public string AccId { get; set; }
        public string AccInactive { get; set; }
        public string AccPo { get; set; }
        public string AccSpare3 { get; set; }
        public string AccSpare4 { get; set; }
        public string AccTcharter { get; set; }
        public string BdpId { get; set; }
        public string CurId { get; set; }
        /// <summary>
        /// These default to false when not set.
        /// </summary>
        public bool IsReportableForEntity { get; set; }
        public bool IsReportableForVessel { get; set; }
        /// <summary>
        /// No initializer, so this list is null unless loaded or assigned.
        /// </summary>
        public List<ChartDetailEntity> ChartDetails { get; set; }
    }
}
