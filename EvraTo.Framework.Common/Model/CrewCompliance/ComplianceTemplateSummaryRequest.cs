/*
 * Carries a template id and an active-status flag; a flag missing from the payload deserializes as
 * false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewCompliance
{
    [DataContract]
    public class ComplianceTemplateSummaryRequest
    {
        [DataMember]
        public string TemplateId { get; set; }
        [DataMember]
        public bool TemplateActiveStatus { get; set; }
    }
}
