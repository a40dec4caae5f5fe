/*
 * Serializable set of nullable decimal amounts: budget allocated, budget actual spend, client
 * level, office and vessel limits, and three numbered levels. Each amount is null when it is not
 * supplied, and a consumer must keep that apart from zero.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class ApproveNonPOAccountLimitDetailsResponse
    {
        [DataMember]
        public decimal? BudgetActualSpend { get; set; }
        [DataMember]
        public decimal? BudgetAmountAllocated { get; set; }
        [DataMember]
        public decimal? ClientLevel { get; set; }
        [DataMember]
        public decimal? Level1 { get; set; }
        [DataMember]
        public decimal? Level2 { get; set; }
        [DataMember]
        public decimal? Level3 { get; set; }
        [DataMember]
        public decimal? OfficeLimit { get; set; }
        [DataMember]
        public decimal? VesselLimit { get; set; }
    }
}
