/*
 * Reports, for one vessel in one office, a model dimension value, the vessel's combined model
 * value and its lowest value, each with a color. It also carries the lowest-value category names,
 * a biggest-movers value and an override flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.HSEQManager
{
    [DataContract]
    public class SentinelModelDimensionVesselValueResponse
    {
        [DataMember]
        public string OfficeId { get; set; }
        [DataMember]
        public string OfficeName { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string ModelDimensionValueColor { get; set; }
        /// <summary>
        /// A string, not a decimal like the other values in this type.
        /// </summary>
        [DataMember]
        public string BiggestMoversValue { get; set; }
        [DataMember]
        public bool HasActiveOverride { get; set; }
        [DataMember]
        public string VesselModelCombinedColor { get; set; }
        [DataMember]
        public string LowestValueCategoryNames { get; set; }
        [DataMember]
        public string LowestValueColor { get; set; }
        [DataMember]
        public decimal? ModelDimensionValue { get; set; }
        /// <summary>
        /// An int code for the change status; its values are not defined in this type.
        /// </summary>
        [DataMember]
        public int? ModelDimensionValueChangeStatus { get; set; }
        [DataMember]
        public decimal? VesselModelCombinedValue { get; set; }
        [DataMember]
        public decimal? LowestValue { get; set; }
    }
}
