using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class BudgetAnalysisForecastResponse
    {
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public string AccountDescription { get; set; }
        [DataMember]
        public string Month1 { get; set; }
        [DataMember]
        public string Month2 { get; set; }
        [DataMember]
        public string Month3 { get; set; }
        [DataMember]
        public string Month4 { get; set; }
        [DataMember]
        public string Month5 { get; set; }
        [DataMember]
        public string Month6 { get; set; }
        [DataMember]
        public string Month7 { get; set; }
        [DataMember]
        public string Month8 { get; set; }
        [DataMember]
        public string Month9 { get; set; }
        [DataMember]
        public string Month10 { get; set; }
        [DataMember]
        public string Month11 { get; set; }
        [DataMember]
        public string Month12 { get; set; }
        [DataMember]
        public decimal? Total { get; set; }
        [DataMember]
        public decimal? BudgetedTotal { get; set; }
        [DataMember]
        public string Variance { get; set; }
        [DataMember]
        public string Level { get; set; }
        [DataMember]
        public string ReportLine { get; set; }
    }
}
