using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.CrewDocumentTypeLightTypes
{
    [DataContract]
    public class CrewTrainingMatrixFlagDocumentParent
    {
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public string Active { get; set; }
        [DataMember]
        public string AllFlags { get; set; }
    }
}
