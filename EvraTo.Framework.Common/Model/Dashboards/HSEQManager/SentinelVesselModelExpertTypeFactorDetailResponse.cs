/*
 * Describes one indicator of a vessel's model dimension: its value as a decimal and as text, its
 * color and weight, and a threshold with direction, value, text and description. It also holds a
 * symbol, a scale and navigation fields.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.HSEQManager
{
    [DataContract]
    public class SentinelVesselModelExpertTypeFactorDetailResponse
    {
        [DataMember]
        public string AdditionalInfo { get; set; }
        [DataMember]
        public string Indicator { get; set; }
        [DataMember]
        public string IndicatorColor { get; set; }
        /// <summary>
        /// IndicatorValue and IndicatorValueText are independent, one numeric and one string, so
        /// either can arrive without the other.
        /// </summary>
        [DataMember]
        public decimal? IndicatorValue { get; set; }
        [DataMember]
        public string IndicatorValueText { get; set; }
        [DataMember]
        public string ModelDimensionId { get; set; }
        [DataMember]
        public string ModuleName { get; set; }
        [DataMember]
        public string NavigationFilter { get; set; }
        [DataMember]
        public string NavigationLinkName { get; set; }
        [DataMember]
        public string NavigationType { get; set; }
        /// <summary>
        /// Scale is a nullable int, and SymbolSuffix is a nullable bool, so a null SymbolSuffix is
        /// distinct from false.
        /// </summary>
        [DataMember]
        public int? Scale { get; set; }
        [DataMember]
        public string Symbol { get; set; }
        [DataMember]
        public bool? SymbolSuffix { get; set; }
        [DataMember]
        public string ThresholdDescription { get; set; }
        /// <summary>
        /// A plain string, so this type places no limit on which directions can be sent.
        /// </summary>
        [DataMember]
        public string ThresholdDirection { get; set; }
        [DataMember]
        public decimal? ThresholdValue { get; set; }
        [DataMember]
        public string ThresholdValueText { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string ViewName { get; set; }
        [DataMember]
        public decimal? Weight { get; set; }
    }
}
