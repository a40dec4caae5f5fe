/*
 * Describes one vessel's part in a fund request period: vessel and accounting company, management
 * dates, running cost end, budget status, split and dates, and overrides for the budget amount and
 * period.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class FundRequestPeriodDetails
    {
        [DataMember]
        public string AccountCompanyId { get; set; }
        [DataMember]
        public string BadId { get; set; }
        [DataMember]
        public string FrmId { get; set; }
        [DataMember]
        public decimal? FrmOverrideBudgetAmount { get; set; }
        /// <summary>
        /// These non-nullable flags read false when they are omitted from a payload.
        /// </summary>
        [DataMember]
        public bool IsExcludeVesselFromFundRequest { get; set; }
        /// <summary>
        /// Paired with OverrideBudgetDays and FrmOverrideBudgetAmount, which are nullable and so
        /// may be absent even when this flag is true.
        /// </summary>
        [DataMember]
        public bool IsOverrideBudgetPeriod { get; set; }
        [DataMember]
        public DateTime? ManagementEndDate { get; set; }
        [DataMember]
        public DateTime? ManagementStartDate { get; set; }
        [DataMember]
        public int? OverrideBudgetDays { get; set; }
        [DataMember]
        public DateTime? RunCostEnd { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string BudgetStatus { get; set; }
        [DataMember]
        public DateTime? BudgetEndDate { get; set; }
        [DataMember]
        public string BudgetSplit { get; set; }
        [DataMember]
        public DateTime? BudgetStartDate { get; set; }
    }
}
