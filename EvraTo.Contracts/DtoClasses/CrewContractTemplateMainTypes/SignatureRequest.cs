using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.CrewContractTemplateMainTypes
{
    [DataContract]
    public class SignatureRequest
    {
        [DataMember]
        public bool TestMode { get; set; }
        [DataMember]
        public string Title { get; set; }
    }
}
