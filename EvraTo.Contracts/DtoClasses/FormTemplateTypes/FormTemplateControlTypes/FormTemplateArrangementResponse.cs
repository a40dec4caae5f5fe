/*
 * Carries one template within a form's arrangement: its id, name, order and XAML.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.FormTemplateTypes.FormTemplateControlTypes
{
    [DataContract]
    public class FormTemplateArrangementResponse
    {
        [DataMember]
        public string TemplateId { get; set; }
        [DataMember]
        public string TemplateName { get; set; }
        /// <summary>
        /// Order is text here, unlike the byte on FormTemplateArrangementLight, so comparing values
        /// as strings puts "10" before "2".
        /// </summary>
        [DataMember]
        public string TemplateOrder { get; set; }
        [DataMember]
        public string TemplateXaml { get; set; }
    }
}
