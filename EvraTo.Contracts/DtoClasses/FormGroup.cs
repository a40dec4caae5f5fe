/*
 * Links a FormId to a nested FormResponse object, so the id and the form travel together in one
 * contract.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class FormGroup
    {
        [DataMember]
        public EvraTo.Contracts.DtoClasses.FormTemplateTypes.FormTemplateControlTypes.FormResponse Form { get; set; }
        [DataMember]
        public string FormId { get; set; }
    }
}
