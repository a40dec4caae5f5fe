/*
 * Describes one rank column or rank cell of the mapping grid, with rank, document and
 * compliance-item keys plus short code, colour and description for display.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewCompliance
{
    [DataContract]
    public class ComplianceTemplateMaintainerRankDynamicColumnDetails
    {
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankName { get; set; }
        [DataMember]
        public string TmcShortCode { get; set; }
        /// <summary>
        /// Named TmcColour, unlike TmcColor on the cell-details contract; the serialized member
        /// names differ, so the two never bind to each other.
        /// </summary>
        [DataMember]
        public string TmcColour { get; set; }
        [DataMember]
        public string TmcDescription { get; set; }
        [DataMember]
        public bool TmiFlagSpecific { get; set; }
        [DataMember]
        public string Document { get; set; }
        [DataMember]
        public string DocumentId { get; set; }
        [DataMember]
        public string TmiId { get; set; }
        [DataMember]
        public string TmcId { get; set; }
    }
}
