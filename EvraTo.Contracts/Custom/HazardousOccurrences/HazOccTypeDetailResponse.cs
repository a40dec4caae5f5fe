/*
 * Id, name and parent id strings for one type entry; HazOccPreviewRequest also uses it as filter
 * input.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class HazOccTypeDetailResponse
    {
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string ParentId { get; set; }
    }
}
