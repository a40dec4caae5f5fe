/*
 * The amount and comment for one crew member in one column, keyed by CrewId and HeaderId. Used as
 * list items in CrewEarningDeductionSummaryResponse and CrewInitialBalanceRequest.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class CrewEarningDeductionColumnDetails
    {
        [DataMember]
        public string PpcId { get; set; }
        [DataMember]
        public decimal? Amount { get; set; }

        [DataMember]
        public string CrewId { get; set; }

        [DataMember]
        public string HeaderId { get; set; }

        [DataMember]
        public string Comments { get; set; }
    }
}
