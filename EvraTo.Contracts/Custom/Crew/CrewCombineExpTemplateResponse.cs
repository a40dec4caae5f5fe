/*
 * Data contract describing one template by id, name and description; TemplateIsActive reads false
 * when the sender omits it.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewCombineExpTemplateResponse
    {
        [DataMember]
        public string TemplateId { get; set; }
        [DataMember]
        public string TemplateName { get; set; }
        [DataMember]
        public string TemplateDesc { get; set; }
        [DataMember]
        public bool TemplateIsActive { get; set; }
    }
}
