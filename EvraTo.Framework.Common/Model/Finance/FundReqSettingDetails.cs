/*
 * Holds the settings of a fund request: due date, period bounds and preparation day, rounding,
 * escalation and zero-budget switches, float and recoverable amounts, currency, account code
 * details, office and budget split ids, and extra as-at dates.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class FundReqSettingDetails
    {
        [DataMember]
        public FundReqSettingExtraInfo ExtraInfo { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public bool? AllowBudgetRounding { get; set; }
        /// <summary>
        /// Byte-sized, so these day and period values range from 0 to 255; null means unset.
        /// </summary>
        [DataMember]
        public byte? EndPeriod { get; set; }
        [DataMember]
        public bool? ExcludeZeroBudgetItems { get; set; }
        [DataMember]
        public decimal? FloatInc { get; set; }
        [DataMember]
        public bool? IsDisableEscalations { get; set; }
        [DataMember]
        public byte? PrepDay { get; set; }
        [DataMember]
        public decimal? Recoverable { get; set; }
        [DataMember]
        public byte? StartPeriod { get; set; }
        [DataMember]
        public string CurId { get; set; }
        /// <summary>
        /// Fully qualified because the type sits in the contracts namespace, not this one.
        /// </summary>
        [DataMember]
        public EvraTo.Contracts.Custom.Accounts.ChartAccountCodeDetailResponse AccountCodeDetails { get; set; }
        /// <summary>
        /// Not nullable, unlike the other switches, so an absent value reads false.
        /// </summary>
        [DataMember]
        public bool IsFundReqAutomation { get; set; }
        [DataMember]
        public string MgmtOfficeDetailId { get; set; }
        [DataMember]
        public string BudgetSplitId { get; set; }
    }
}
