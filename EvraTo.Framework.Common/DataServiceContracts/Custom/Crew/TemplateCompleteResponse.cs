/*
 * Bundles a template's details, maintainer mappings, assigned and excluded vessels and reporting
 * details into one reply, so a client gets the whole template from one call. The referenced types
 * come from the CrewCompliance model namespace, and each must itself serialize for this contract
 * to serialize.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.CrewCompliance;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Crew
{
    [DataContract]
    public class TemplateCompleteResponse
    {
        [DataMember]
        public ComplianceTemplateMaintainerMappings Mappings { get; set; }
        [DataMember]
        public List<ComplianceTemplateVesselDetails> AssignedVessels { get; set; }
        [DataMember]
        public List<ComplianceTemplateExcludedVesselDetails> ExcludedVessels { get; set; }
        [DataMember]
        public List<ComplianceTemplateReportingDetails> ReportingDetails { get; set; }
        [DataMember]
        public ComplianceTemplateMaintainerDetails TemplateDetails { get; set; }
    }
}
