/*
 * Gathers the inputs and totals of a LubOil cost calculation for one BudgetOptionId in a single
 * data contract. Every numeric member except BudgetMonth and BudgetYear is nullable. Callers must
 * therefore handle null before arithmetic. The two exceptions hold 0 when not set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class LubOilCostDetail
    {
        [DataMember]
        public decimal? AchievableLoadAtPort { get; set; }
        [DataMember]
        public decimal? AchievableLoadAtSea { get; set; }
        [DataMember]
        public decimal? AuxiliaryEngineMCR { get; set; }
        [DataMember]
        public string AuxiliaryEngineMaker { get; set; }
        [DataMember]
        public string AuxiliaryEngineModel { get; set; }
        [DataMember]
        public decimal? AuxiliaryEngineNCRRating { get; set; }
        [DataMember]
        public decimal? AuxiliaryEngineTotal { get; set; }
        /// <summary>
        /// BudgetMonth is decimal rather than int, so it can hold a fractional month count such as
        /// 6.5.
        /// </summary>
        [DataMember]
        public decimal BudgetMonth { get; set; }
        [DataMember]
        public string BudgetOptionId { get; set; }
        [DataMember]
        public int BudgetYear { get; set; }
        [DataMember]
        public decimal? CostPerSample { get; set; }
        /// <summary>
        /// Counts such as DaysAtSea, NoOfEngine and OilTestPerYear are int?, while loads, ratings
        /// and totals are decimal?. Mixing them in arithmetic promotes the int to decimal, and a
        /// null operand makes the whole lifted result null.
        /// </summary>
        [DataMember]
        public int? DaysAtSea { get; set; }
        [DataMember]
        public decimal? DeliveryTotal { get; set; }
        [DataMember]
        public decimal? GensetsRunningAtPort { get; set; }
        [DataMember]
        public decimal? GensetsRunningAtSea { get; set; }
        [DataMember]
        public string LubOilId { get; set; }
        [DataMember]
        public decimal? LubOilSampleTotal { get; set; }
        [DataMember]
        public decimal? MainEngineMCR { get; set; }
        [DataMember]
        public string MainEngineMaker { get; set; }
        [DataMember]
        public string MainEngineModel { get; set; }
        [DataMember]
        public int? MainEngineNumOfStrokes { get; set; }
        [DataMember]
        public decimal? MainEngineTotal { get; set; }
        [DataMember]
        public int? NoOfEngine { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public int? OilTestPerYear { get; set; }
        [DataMember]
        public decimal? OtherTotal { get; set; }
    }
}
