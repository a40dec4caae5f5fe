/*
 * One covered document under a flag-document parent: its id, document id, description, and an
 * Active flag that defaults to false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.CrewDocumentTypeLightTypes.CrewTrainingMatrixFlagDocumentParentTypes
{
    [DataContract]
    public class CrewTrainingMatrixFlagDocumentChild
    {
        [DataMember]
        public string Id { get; set; }
        [DataMember]
        public string DocumentId { get; set; }
        [DataMember]
        public bool Active { get; set; }
        [DataMember]
        public string CoverageDocDesc { get; set; }
    }
}
