/*
 * Auxiliary engine consumption inputs for budgeting: loads at port and at sea, the oil type and
 * per-unit rates.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class AuxiliaryEngineDetail
    {
        [DataMember]
        public string AuxiliaryEngineDetailId { get; set; }
        [DataMember]
        public decimal? AverageLoadAtPort { get; set; }
        [DataMember]
        public decimal? AverageLoadAtSea { get; set; }
        [DataMember]
        public string EngineOilType { get; set; }
        [DataMember]
        public string EngineOilTypeId { get; set; }
        /// <summary>
        /// Unlike the other figures this factor is non-nullable, so a missing value reads as 0 and
        /// multiplying by it gives 0.
        /// </summary>
        [DataMember]
        public decimal EotKgtoLiterConversionFactor { get; set; }
        [DataMember]
        public decimal? GPerKWHR { get; set; }
        [DataMember]
        public string LubOilId { get; set; }
        [DataMember]
        public decimal? USDPerLiter { get; set; }
    }
}
