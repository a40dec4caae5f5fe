using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.FormTemplateTypes.FormTemplateControlTypes
{
    [DataContract]
    public class FormResponse
    {
        [DataMember]
        public string FormTemplateArrangements { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public string Name { get; set; }
    }
}
