/*
 * Describes one sea rule region for the map: identity, title, description, type, colour, waste
 * category text, deleted flag, a label position, and its coordinates.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement.Map
{
    [DataContract]
    public class SeaRuleRegionResponse
    {
        [DataMember]
        public string SeaRuleRegionId { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string Color { get; set; }
        [DataMember]
        public string WasteCategoryDescription { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public int TotalSets { get; set; }
        [DataMember]
        public double LabelLatitude { get; set; }
        [DataMember]
        public double LabelLongitude { get; set; }
        /// <summary>
        /// This list is null until assigned; each entry is a CoordinateDetailResponse, so every
        /// coordinate carries all of that type's fields.
        /// </summary>
        [DataMember]
        public List<CoordinateDetailResponse> SeaRuleRegionCoordinateList { get; set; }
    }
}
