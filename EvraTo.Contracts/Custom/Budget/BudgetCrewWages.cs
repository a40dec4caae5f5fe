/*
 * Describes the crew wage settings for one budget option and view: rank type, currency, year and
 * month, chart header, wage group and wage scale type, plus copy and cost-difference flags.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class BudgetCrewWages
    {
        [DataMember]
        public string BudgetOptionId { get; set; }
        [DataMember]
        public string ViewId { get; set; }
        [DataMember]
        public string RankType { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
        [DataMember]
        public int BudgetYear { get; set; }
        /// <summary>
        /// BudgetMonth is a non-nullable decimal, unlike the int BudgetYear, so it reads as 0 when
        /// not supplied.
        /// </summary>
        [DataMember]
        public decimal BudgetMonth { get; set; }
        [DataMember]
        public bool IsCopyFromAssumption { get; set; }
        [DataMember]
        public string ChartHeaderId { get; set; }
        [DataMember]
        public bool HasCostDifference { get; set; }
        [DataMember]
        public string WageGroupId { get; set; }
        /// <summary>
        /// WageScaleTypeId and WageScaleType are set independently; nothing here keeps the name in
        /// step with the id.
        /// </summary>
        [DataMember]
        public string WageScaleTypeId { get; set; }
        [DataMember]
        public string WageScaleType { get; set; }
    }
}
