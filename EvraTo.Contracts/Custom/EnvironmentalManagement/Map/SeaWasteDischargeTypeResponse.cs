/*
 * Describes one sea waste discharge type as serialisable data. Each record joins a discharge type,
 * the group it belongs to and a sea rule region, and can carry an optional distance band.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement.Map
{
    [DataContract]
    public class SeaWasteDischargeTypeResponse
    {
        [DataMember]
        public decimal? DischargeDistanceTo { get; set; }
        [DataMember]
        public string DischargeTypeGroupId { get; set; }
        [DataMember]
        public bool IsDistanceFromShoreItem { get; set; }
        [DataMember]
        public string SeaRuleRegionColor { get; set; }
        [DataMember]
        public string GroupName { get; set; }
        [DataMember]
        public string SeaRuleRegionId { get; set; }
        [DataMember]
        public string SeaWasteDischargeTypeId { get; set; }
        [DataMember]
        public string GroupIconFigureSource { get; set; }
        [DataMember]
        public string SeaRuleRegionDescription { get; set; }
        /// <summary>
        /// Nullable lower bound that pairs with DischargeDistanceTo. Either bound can be null on
        /// its own.
        /// </summary>
        [DataMember]
        public decimal? DischargeDistanceFrom { get; set; }
        /// <summary>
        /// Plain string that is stored apart from DischargeDistanceTo and never computed from it
        /// here. Whoever fills the object must set both.
        /// </summary>
        [DataMember]
        public string DischargeDistanceToFormatted { get; set; }
        [DataMember]
        public string SeaRuleRegionShortCode { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string GroupDescription { get; set; }
    }
}
