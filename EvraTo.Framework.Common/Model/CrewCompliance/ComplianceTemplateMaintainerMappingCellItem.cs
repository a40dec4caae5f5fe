/*
 * Identifies one cell of the template mapping grid by document, rank and compliance item, with
 * three rank flags; it is the slimmer form used on save, while the details contract adds display
 * text.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewCompliance
{
    [DataContract]
    public class ComplianceTemplateMaintainerMappingCellItem
    {
        [DataMember]
        public string DocumentId { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string TmcId { get; set; }
        [DataMember]
        public bool TmiAllRanks { get; set; }
        [DataMember]
        public bool TmiAnyRank { get; set; }
        [DataMember]
        public bool TmiFlagSpecific { get; set; }
        [DataMember]
        public string TmiId { get; set; }
    }
}
