using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.FormTemplateTypes.FormTemplateControlTypes
{
    [DataContract]
    public class FormGridLayoutResponse
    {
    }
}
