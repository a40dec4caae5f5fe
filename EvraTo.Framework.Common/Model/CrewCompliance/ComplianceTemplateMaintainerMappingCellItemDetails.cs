/*
 * Describes one mapping-grid cell with both its keys and the text, colour and short codes shown
 * for it; GetClone gives a separate copy to edit.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewCompliance
{
    [DataContract]
    public class ComplianceTemplateMaintainerMappingCellItemDetails
    {
        [DataMember]
        public string DocumentId { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string TmcId { get; set; }
        /// <summary>
        /// Spelled TmcColor here but TmcColour on the rank column and compliance item contracts, so
        /// values have to be copied across by hand.
        /// </summary>
        [DataMember]
        public string TmcColor { get; set; }
        [DataMember]
        public string TmcShortCode { get; set; }
        [DataMember]
        public bool TmiFlagSpecific { get; set; }
        [DataMember]
        public string TmcValue { get; set; }
        [DataMember]
        public string Document { get; set; }
        [DataMember]
        public string RankName { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string TmcDescription { get; set; }
        [DataMember]
        public string TmiId { get; set; }
        [DataMember]
        public bool TmiAllRanks { get; set; }
        [DataMember]
        public bool TmiAnyRank { get; set; }

        /// <summary>
        /// MemberwiseClone makes a shallow copy; every field is a string or a bool, so setting a
        /// property on the clone leaves the original unchanged.
        /// </summary>
        public ComplianceTemplateMaintainerMappingCellItemDetails GetClone()
        {
            return (ComplianceTemplateMaintainerMappingCellItemDetails)MemberwiseClone();
        }
    }
}
