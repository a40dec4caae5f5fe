/*
 * Holds the same three string members as HazOccInitialFinding in a separate contract type, so it
 * serializes under its own type name.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class HazOccInvestigationFinding
    {
        [DataMember]
        public string Analysis { get; set; }
        [DataMember]
        public string Risk { get; set; }
        [DataMember]
        public string ImrId { get; set; }
    }
}
