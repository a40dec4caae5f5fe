/*
 * Returns the whole mapping grid: the document rows, each with its own rank cells, and a separate
 * list of rank column entries of the same type.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewCompliance
{
    [DataContract]
    public class ComplianceTemplateMaintainerMappings
    {
        [DataMember]
        public List<ComplianceTemplateMaintainerMappingDocumentDetails> DocumentDetails { get; set; }
        [DataMember]
        public List<ComplianceTemplateMaintainerRankDynamicColumnDetails> RankDynamicColumnDetails { get; set; }
    }
}
