/*
 * Serializable pair of nullable double totals, actual and budget, for one summary account type
 * string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewBudgetActualAccountSummary
    {
        [DataMember]
        public string SummaryAccountType { get; set; }
        [DataMember]
        public double? TotalActualCost { get; set; }
        [DataMember]
        public double? TotalBudgetCost { get; set; }
    }
}
