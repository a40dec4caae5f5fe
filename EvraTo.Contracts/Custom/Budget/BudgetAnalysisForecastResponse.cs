/*
 * Represents one line of a forecast report: an account with twelve monthly figures, a total, a
 * budgeted total and a variance, plus Level and ReportLine for placing the line. Nothing here
 * computes Total or Variance; they hold whatever the producer sets.
 */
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
        /// <summary>
        /// Month1 through Month12 are separate nullable properties rather than a collection, so
        /// code reading them by month number must map each number to its property.
        /// </summary>
        [DataMember]
        public decimal? Month1 { get; set; }
        [DataMember]
        public decimal? Month2 { get; set; }
        [DataMember]
        public decimal? Month3 { get; set; }
        [DataMember]
        public decimal? Month4 { get; set; }
        [DataMember]
        public decimal? Month5 { get; set; }
        [DataMember]
        public decimal? Month6 { get; set; }
        [DataMember]
        public decimal? Month7 { get; set; }
        [DataMember]
        public decimal? Month8 { get; set; }
        [DataMember]
        public decimal? Month9 { get; set; }
        [DataMember]
        public decimal? Month10 { get; set; }
        [DataMember]
        public decimal? Month11 { get; set; }
        [DataMember]
        public decimal? Month12 { get; set; }
        [DataMember]
        public decimal? Total { get; set; }
        [DataMember]
        public decimal? BudgetedTotal { get; set; }
        [DataMember]
        public decimal? Variance { get; set; }
        /// <summary>
        /// Level and ReportLine are plain ints, so they read as 0 when not supplied.
        /// </summary>
        [DataMember]
        public int Level { get; set; }
        [DataMember]
        public int ReportLine { get; set; }
    }
}
