/*
 * Returns one rank's identifiers, description and short code; RankSequenceNumber is nullable, so a
 * rank without a sequence arrives as null and any caller ordering by it must handle that case.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CrewRanksDetailsResponse
    {
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string CcaId { get; set; }
        [DataMember]
        public string DepId { get; set; }
        [DataMember]
        public string ShortCode { get; set; }
        [DataMember]
        public int? RankSequenceNumber { get; set; }
    }
}
