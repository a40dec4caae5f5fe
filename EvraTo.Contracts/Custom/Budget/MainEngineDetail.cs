/*
 * Holds one main engine oil entry for a LubOilId: oil type, rating, consumption and price figures.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class MainEngineDetail
    {
        [DataMember]
        public string EngineOilType { get; set; }
        [DataMember]
        public string EngineOilTypeId { get; set; }
        /// <summary>
        /// EotKgtoLiterConversionFactor is the only non-nullable numeric member, so it is 0 when
        /// not set rather than null.
        /// </summary>
        [DataMember]
        public decimal EotKgtoLiterConversionFactor { get; set; }
        [DataMember]
        public decimal? GPerKWHR { get; set; }
        [DataMember]
        public string LubOilId { get; set; }
        [DataMember]
        public string MainEngineDetailId { get; set; }
        [DataMember]
        public decimal? MainEngineNCRRating { get; set; }
        [DataMember]
        public decimal? USDPerLiter { get; set; }
    }
}
