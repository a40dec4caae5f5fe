/*
 * Describes one child model dimension of a vessel: its combined, current and lagging values and an
 * override dimension value, each with a color string. It also has navigation fields naming a link,
 * module, view, type and filter. All numbers are nullable, so a value that is not sent stays null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.HSEQManager
{
    [DataContract]
    public class SentinelVesselModelChildValueDetailResponse
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string ModelDimensionId { get; set; }
        [DataMember]
        public string ModelDimensionName { get; set; }
        [DataMember]
        public string ModelCombinedValueColor { get; set; }
        [DataMember]
        public string ModelCurrentValueColor { get; set; }
        [DataMember]
        public string ModelLaggingValueColor { get; set; }
        /// <summary>
        /// The override dimension has its own id, description, value and color, separate from the
        /// dimension described above.
        /// </summary>
        [DataMember]
        public string ModelOverrideDimensionId { get; set; }
        [DataMember]
        public string ModelOverrideDimensionDescription { get; set; }
        [DataMember]
        public string ModelOverrideDimensionValueColor { get; set; }
        [DataMember]
        public string NavigationLinkName { get; set; }
        [DataMember]
        public string ModuleName { get; set; }
        [DataMember]
        public string ViewName { get; set; }
        [DataMember]
        public string NavigationType { get; set; }
        [DataMember]
        public string NavigationFilter { get; set; }
        [DataMember]
        public string AdditionalInfo { get; set; }
        /// <summary>
        /// ModelType is a string, and ModelTypeValue is a separate nullable int.
        /// </summary>
        [DataMember]
        public string ModelType { get; set; }
        [DataMember]
        public decimal? ModelCombinedValue { get; set; }
        [DataMember]
        public decimal? ModelCurrentValue { get; set; }
        [DataMember]
        public decimal? ModelLaggingValue { get; set; }
        [DataMember]
        public decimal? ModelOverrideDimensionValue { get; set; }
        /// <summary>
        /// Nullable, so rows sent without a sort order carry null.
        /// </summary>
        [DataMember]
        public int? SortOrder { get; set; }
        [DataMember]
        public int? ModelTypeValue { get; set; }
    }
}
