/*
 * Returns one form's name, active flag and template arrangements; under DataContractSerializer a
 * null list is written as nil, which differs from an empty list.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace EvraTo.Contracts.DtoClasses.FormTemplateTypes.FormTemplateControlTypes
{
    [DataContract]
    public class FormResponse
    {
        [DataMember]
        public List<FormTemplateArrangementResponse> FormTemplateArrangements { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public string Name { get; set; }
    }
}
