/*
 * A request identifying a hierarchy explorer mapping by two strings, SourceId and
 * SourceReferenceId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Common
{
    [DataContract]
    public class GetHierarchyExplorerMappingRequest
    {
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string SourceReferenceId { get; set; }
    }
}
