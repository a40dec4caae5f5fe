/*
 * Carries one rank entry of a crew complement assumption for a vessel type, with a header id and
 * an IsMapped flag that reads false when omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class ComplementAssumptionDetail
    {
        [DataMember]
        public string ComplementDetailid { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string VesselTypeId { get; set; }
        [DataMember]
        public bool IsMapped { get; set; }
        [DataMember]
        public string HeaderId { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
    }
}
