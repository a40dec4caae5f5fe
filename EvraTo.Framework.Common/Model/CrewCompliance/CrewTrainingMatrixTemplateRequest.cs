/*
 * Carries a template description and a list of template ids as one request; neither is required
 * here, so either may arrive null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewCompliance
{
    [DataContract]
    public class CrewTrainingMatrixTemplateRequest
    {
        [DataMember]
        public string TemplateDesc { get; set; }
        [DataMember]
        public List<string> TemplateIds { get; set; }
    }
}
