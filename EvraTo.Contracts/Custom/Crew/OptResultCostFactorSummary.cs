/*
 * Serializable per-category cost row: a reliever count plus wage and travel totals, held as
 * decimal so base-10 amounts stay exact when summed.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class OptResultCostFactorSummary
    {
        [DataMember]
        public string CategoryShortCode { get; set; }
        [DataMember]
        public string CategoryDescription { get; set; }
        [DataMember]
        public int NoOfRelievers { get; set; }
        [DataMember]
        public decimal TotalWages { get; set; }
        [DataMember]
        public decimal TotalTravelCost { get; set; }
    }
}
