/*
 * Describes one engine point linked to a LubOilId, with its name, short code and its own
 * LOAnalysisId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class LOAnalysisDetail
    {
        [DataMember]
        public string EnginePointId { get; set; }
        [DataMember]
        public string EnginePointName { get; set; }
        [DataMember]
        public string EnginePointShortCode { get; set; }
        [DataMember]
        public string LOAnalysisId { get; set; }
        /// <summary>
        /// LOAnalysisNumber is a nullable decimal, so an absent number is null rather than 0.
        /// </summary>
        [DataMember]
        public decimal? LOAnalysisNumber { get; set; }
        [DataMember]
        public string LubOilId { get; set; }
    }
}
