/*
 * Describes one factor of a vessel's model dimension: its name, rank, value as a number and as
 * text, and whether it is actionable. It also holds a symbol, a scale and navigation fields naming
 * a link, module, view, type and filter.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.HSEQManager
{
    [DataContract]
    public class SentinelVesselModelFactorDetailResponse
    {
        /// <summary>
        /// Plain bool, so a factor sent without this flag reads as not actionable.
        /// </summary>
        [DataMember]
        public bool ActionableFactor { get; set; }
        [DataMember]
        public string AdditionalInfo { get; set; }
        [DataMember]
        public string FactorName { get; set; }
        /// <summary>
        /// Nullable, so a factor without a rank carries null.
        /// </summary>
        [DataMember]
        public int? FactorRank { get; set; }
        [DataMember]
        public decimal? FactorValueNumeric { get; set; }
        [DataMember]
        public string FactorValueText { get; set; }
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
        [DataMember]
        public int? Scale { get; set; }
        [DataMember]
        public string Symbol { get; set; }
        [DataMember]
        public bool? SymbolSuffix { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string ViewName { get; set; }
    }
}
