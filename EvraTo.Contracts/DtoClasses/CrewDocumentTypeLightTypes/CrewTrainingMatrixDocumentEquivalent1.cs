/*
 * One link to another document id, with that document's description and an Active flag that reads
 * false when absent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.CrewDocumentTypeLightTypes
{
    [DataContract]
    public class CrewTrainingMatrixDocumentEquivalent1
    {
        [DataMember]
        public bool Active { get; set; }
        [DataMember]
        public string DocumentIdEquivalent2 { get; set; }
        [DataMember]
        public string Id { get; set; }
        [DataMember]
        public string Equivalent2DocDesc { get; set; }
    }
}
