/*
 * Lists a contract template for a vessel: the ids TvmId and TmpId, the template name, a template
 * type description, and default and active flags.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class VesselContractTemplateDetails
    {
        [DataMember]
        public string TvmId { get; set; }
        [DataMember]
        public string TemplateName { get; set; }
        [DataMember]
        public string TemplateTypeDesc { get; set; }
        [DataMember]
        public bool IsDefault { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public string TmpId { get; set; }
    }
}
