using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class FormGroup
    {
        [DataMember]
        public string Form { get; set; }
        [DataMember]
        public string FormId { get; set; }
    }
}
