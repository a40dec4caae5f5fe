/*
 * Describes one cause entry by its lookup code and IadId, with both a short and a long
 * description.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class HazOccCausation
    {
        [DataMember]
        public string LookupCode { get; set; }
        [DataMember]
        public string IadId { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string LongDescription { get; set; }
    }
}
