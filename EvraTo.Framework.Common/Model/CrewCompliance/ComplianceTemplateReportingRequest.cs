/*
 * Carries a template id and a list of mapped document ids as one serializable reporting request.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewCompliance
{
    [DataContract]
    public class ComplianceTemplateReportingRequest
    {
        [DataMember]
        public string TemplateId { get; set; }
        [DataMember]
        public List<string> MappedDocumentIds { get; set; }
    }
}
