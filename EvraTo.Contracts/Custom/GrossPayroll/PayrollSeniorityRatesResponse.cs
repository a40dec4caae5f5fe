/*
 * Returns seniority rates for one PhaId and RnkId: company and rank rates with their year counts,
 * all nullable, and a non-nullable SeniorityMax that reads 0 when unset.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PayrollSeniorityRatesResponse
    {
        [DataMember]
        public string PhaId { get; set; }
        [DataMember]
        public string RnkId { get; set; }
        [DataMember]
        public decimal? CompanySeniorityRates { get; set; }
        [DataMember]
        public decimal? RankSeniorityRates { get; set; }
        [DataMember]
        public decimal SeniorityMax { get; set; }
        [DataMember]
        public int? RankSeniorityYears { get; set; }
        [DataMember]
        public int? CompanySeniorityYears { get; set; }
    }
}
