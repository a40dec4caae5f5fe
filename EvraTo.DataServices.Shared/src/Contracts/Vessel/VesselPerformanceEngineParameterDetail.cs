/*
 * One engine parameter reading within a load point, linked by engine id and
 * EngineDetailLoadPointId, with an optional count, value and sort order.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class VesselPerformanceEngineParameterDetail
    {
        [DataMember]
        public string EngineId { get; set; }
        [DataMember]
        public string EngineParameterId { get; set; }
        [DataMember]
        public string EngineParameter { get; set; }
        [DataMember]
        public int? ParameterCount { get; set; }
        /// <summary>
        /// The wire name follows this property's spelling, so clients must use it exactly.
        /// </summary>
        [DataMember]
        public decimal? EngineParamaterValue { get; set; }
        [DataMember]
        public string EngineDetailLoadPointId { get; set; }
        [DataMember]
        public int? EngineParameterSortOrder { get; set; }
    }
}
