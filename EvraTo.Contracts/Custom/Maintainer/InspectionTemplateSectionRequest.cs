/*
 * Asks for a template's sections by TemplateId and VesselId. GetMappedComponents is a plain bool
 * that reads false when omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Maintainer
{
    [DataContract]
    public class InspectionTemplateSectionRequest
    {
        [DataMember]
        public bool GetMappedComponents { get; set; }
        [DataMember]
        public string TemplateId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
