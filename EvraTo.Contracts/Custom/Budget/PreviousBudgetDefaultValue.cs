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
        public int? ChartOfAccount { get; set; }
        [DataMember]
        public string BuiltYear { get; set; }
        [DataMember]
        public string DeadWeight { get; set; }
        [DataMember]
        public string BudgetYear { get; set; }
        [DataMember]
        public string FromBuiltYear { get; set; }
        [DataMember]
        public string ToBuiltYear { get; set; }
        [DataMember]
        public string FromDeadWeight { get; set; }
        [DataMember]
        public string ToDeadWeight { get; set; }
        [DataMember]
        public string FromBudgetYear { get; set; }
        [DataMember]
        public string ToBudgetYear { get; set; }
    }
}
