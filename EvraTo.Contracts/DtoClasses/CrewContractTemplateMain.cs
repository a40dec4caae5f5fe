/*
 * Describes a crew contract template file with its name, type and sequence. It also holds two
 * child lists from CrewContractTemplateMainTypes: signature positions and form field mappings.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class CrewContractTemplateMain
    {
        /// <summary>
        /// This list and the form field list below are null when the message omits them.
        /// </summary>
        [DataMember]
        public List<global::EvraTo.Contracts.DtoClasses.CrewContractTemplateMainTypes.CrewContractTemplateSignatureMap> CrewContractTemplateSignatureMaps { get; set; }
        [DataMember]
        public bool? IsCancelled { get; set; }
        [DataMember]
        public string TemplateId { get; set; }
        [DataMember]
        public string TemplateContractType { get; set; }
        [DataMember]
        public string TemplateFileName { get; set; }
        [DataMember]
        public string TemplateName { get; set; }
        /// <summary>
        /// Nullable, so a template may carry no sequence number.
        /// </summary>
        [DataMember]
        public int? TemplateSequence { get; set; }
        [DataMember]
        public bool UsesDynamicSignaturePosition { get; set; }
        [DataMember]
        public List<global::EvraTo.Contracts.DtoClasses.CrewContractTemplateMainTypes.CrewFormFieldTemplateMapping> CrewFormFieldTemplateMappings { get; set; }
    }
}
