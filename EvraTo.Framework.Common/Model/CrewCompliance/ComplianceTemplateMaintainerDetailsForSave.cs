/*
 * Bundles a template save into one request: the mapping cells, the template header and its
 * reporting rows. TemplateId sits both here and inside the header, and nothing in this class makes
 * the two agree.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewCompliance
{
    [DataContract]
    public class ComplianceTemplateMaintainerDetailsForSave
    {
        [DataMember]
        public List<ComplianceTemplateMaintainerMappingCellItem> ComplianceTemplateMaintainerMappings { get; set; }
        [DataMember]
        public ComplianceTemplateMaintainerDetails ComplianceTemplateMaintainerDetails { get; set; }
        [DataMember]
        public List<ComplianceTemplateReportingDetails> ComplianceTemplateReportingDetails { get; set; }
        [DataMember]
        public string TemplateId { get; set; }
    }
}
