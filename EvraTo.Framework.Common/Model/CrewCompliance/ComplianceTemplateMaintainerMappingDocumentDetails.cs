/*
 * Describes one document row of the mapping grid: the document and its reference, a default cell
 * value and rank flags, whether equivalent or coverage documents exist, and the per-rank cells in
 * RankDetails.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewCompliance
{
    [DataContract]
    public class ComplianceTemplateMaintainerMappingDocumentDetails
    {
        [DataMember]
        public string DocumentId { get; set; }
        [DataMember]
        public string Document { get; set; }
        [DataMember]
        public string DocumentReference { get; set; }
        [DataMember]
        public string TmcValue { get; set; }
        /// <summary>
        /// Nullable, unlike the bool flags on the cell contracts, so null here means not set and
        /// differs from false; map it with care when copying between them.
        /// </summary>
        [DataMember]
        public bool? TmiAllRanks { get; set; }
        [DataMember]
        public bool? TmiAnyRank { get; set; }
        [DataMember]
        public bool DoesEquivalentDocumentsExists { get; set; }
        [DataMember]
        public bool DoesCoverageDocumentsExists { get; set; }
        [DataMember]
        public List<ComplianceTemplateMaintainerRankDynamicColumnDetails> RankDetails { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string TmcId { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string RankName { get; set; }
    }
}
