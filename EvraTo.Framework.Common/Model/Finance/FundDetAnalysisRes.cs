/*
 * Summarizes a fund request as nullable requested, received and remaining amounts plus a closed
 * percentage. Nothing here enforces any arithmetic relation among them.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class FundDetAnalysisRes
    {
        [DataMember]
        public decimal? RequestedAmt { get; set; }
        [DataMember]
        public decimal? ReceivedAmt { get; set; }
        [DataMember]
        public decimal? RemainingAmt { get; set; }
        [DataMember]
        public decimal? FRClosedPercentage { get; set; }
    }
}
