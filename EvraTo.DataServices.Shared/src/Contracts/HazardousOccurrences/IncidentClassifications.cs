/*
 * Describes one classification by Identifier with a short and a long description. SeverityId
 * refers to a severity by id instead of embedding it.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.HazardousOccurrences
{
    [DataContract]
    public class IncidentClassifications
    {
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string LongDescription { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string SeverityId { get; set; }
    }
}
