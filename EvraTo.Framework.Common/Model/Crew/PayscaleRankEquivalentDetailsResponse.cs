/*
 * Reply describing one equivalent rank by id, short code and description. All three are strings
 * and are null when unset.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class PayscaleRankEquivalentDetailsResponse
    {
        [DataMember]
        public string RankIdEquivalent { get; set; }
        [DataMember]
        public string RankIdEquivalentShortCode { get; set; }
        [DataMember]
        public string RankIdEquivalentDesc { get; set; }
    }
}
