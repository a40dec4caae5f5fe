/*
 * Pairs RankId and CtsId with a nullable Cost, the wage scale detail and cost ids, and VmgId. An
 * absent Cost is null, not 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class WagesAssumptionDetail
    {
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string CtsId { get; set; }
        [DataMember]
        public decimal? Cost { get; set; }
        [DataMember]
        public string WageScaleDetailId { get; set; }
        [DataMember]
        public string WageScaleCostId { get; set; }
        [DataMember]
        public string VmgId { get; set; }
    }
}
