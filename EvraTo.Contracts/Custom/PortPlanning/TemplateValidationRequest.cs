/*
 * Request carrying a module id, template name, user id and template id for a template validation
 * call, all plain strings with no checks of their own.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PortPlanning
{
    [DataContract]
    public class TemplateValidationRequest
    {
        [DataMember]
        public string ModuleId { get; set; }
        [DataMember]
        public string TemplateName { get; set; }
        [DataMember]
        public string UserId { get; set; }
        [DataMember]
        public string TemplateId { get; set; }
    }
}
