/*
 * Data contract naming one template by id and display name.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewMaintainerTemplateResponse
    {
        [DataMember]
        public string TemplateId { get; set; }
        [DataMember]
        public string TemplateName { get; set; }
    }
}
