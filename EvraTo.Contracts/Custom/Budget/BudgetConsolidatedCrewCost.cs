/*
 * Carries one consolidated crew cost entry tied to a budget option, view, account and year, with a
 * rate, crew count, day count, cost and remark.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class BudgetConsolidatedCrewCost
    {
        [DataMember]
        public string ConsolidatedCrewCostId { get; set; }
        [DataMember]
        public decimal? Rate { get; set; }
        [DataMember]
        public int? NumberOfCrew { get; set; }
        [DataMember]
        public string Remark { get; set; }
        [DataMember]
        public string ViewId { get; set; }
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public int? NumberOfDays { get; set; }
        [DataMember]
        public string BudgetOptionId { get; set; }
        /// <summary>
        /// Cost is stored beside Rate, NumberOfCrew and NumberOfDays rather than derived from them
        /// here, so any relation between them is kept by whoever fills the object.
        /// </summary>
        [DataMember]
        public decimal? Cost { get; set; }
        [DataMember]
        public int BudgetYear { get; set; }
        /// <summary>
        /// Both flags are plain bools, so they read as false when absent from the payload.
        /// </summary>
        [DataMember]
        public bool IsAssumption { get; set; }
        [DataMember]
        public bool IsCostDifferent { get; set; }
    }
}
