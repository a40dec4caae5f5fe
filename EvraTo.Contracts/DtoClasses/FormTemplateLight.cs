/*
 * A serializable record for a form template, holding its id, name, XAML and layout settings. All
 * eight properties are DataMember and the class does no work.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class FormTemplateLight
    {
        [DataMember]
        public string FormTemplateId { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string TemplateXaml { get; set; }
        [DataMember]
        public bool Isdeleted { get; set; }
        /// <summary>
        /// The layout settings are nullable, so an unset value stays distinct from false or zero.
        /// </summary>
        [DataMember]
        public bool? IsSplitVertically { get; set; }
        [DataMember]
        public bool? IsTopLabel { get; set; }
        [DataMember]
        public int? NumberOfColumns { get; set; }
        [DataMember]
        public int? NumberOfRows { get; set; }
    }
}
