/*
 * Flattens one template-to-form arrangement into a single record, pairing the template's id, name,
 * XAML and deleted flag with the form's id, name and active flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class FormTemplateArrangementLight
    {
        [DataMember]
        public string TemplateId { get; set; }
        [DataMember]
        public string TemplateName { get; set; }
        [DataMember]
        public string TemplateTemplateXaml { get; set; }
        [DataMember]
        public bool FormIsActive { get; set; }
        [DataMember]
        public bool IsTemplateDeleted { get; set; }
        [DataMember]
        public string FormId { get; set; }
        [DataMember]
        public string TemplateArrangementId { get; set; }
        /// <summary>
        /// A byte, so order values run from 0 to 255.
        /// </summary>
        [DataMember]
        public byte TemplateOrder { get; set; }
        [DataMember]
        public string FormName { get; set; }
    }
}
