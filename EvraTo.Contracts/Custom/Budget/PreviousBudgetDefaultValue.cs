/*
 * Holds a vessel's type, subtype, trading area, currency and chart of account, together with
 * From/To ranges for built year, dead weight and budget year.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class PreviousBudgetDefaultValue
    {
        [DataMember]
        public string VesTypeID { get; set; }
        [DataMember]
        public string VesSubTypeID { get; set; }
        [DataMember]
        public string VesType { get; set; }
        [DataMember]
        public string SubVesType { get; set; }
        [DataMember]
        public string TradingArea { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string ChartOfAccount { get; set; }
        [DataMember]
        public int BuiltYear { get; set; }
        /// <summary>
        /// DeadWeight is float while FromDeadWeight and ToDeadWeight are decimal. Comparing them
        /// needs an explicit cast, and float keeps only about seven significant digits.
        /// </summary>
        [DataMember]
        public float DeadWeight { get; set; }
        [DataMember]
        public int BudgetYear { get; set; }
        /// <summary>
        /// Nothing here checks that any From value is not above its To value, and each is 0 when
        /// not set.
        /// </summary>
        [DataMember]
        public int FromBuiltYear { get; set; }
        [DataMember]
        public int ToBuiltYear { get; set; }
        [DataMember]
        public decimal FromDeadWeight { get; set; }
        [DataMember]
        public decimal ToDeadWeight { get; set; }
        [DataMember]
        public int FromBudgetYear { get; set; }
        [DataMember]
        public int ToBudgetYear { get; set; }
    }
}
