/*
 * Describes one content item of a form template control: its indexes, label, name, read-only and
 * deleted flags, its own id and its control's id.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.FormTemplateTypes.FormTemplateControlTypes
{
    [DataContract]
    public class FormTemplateControlsContent
    {
        [DataMember]
        public int ItemIndex { get; set; }
        [DataMember]
        public string Label { get; set; }
        [DataMember]
        public string Name { get; set; }
        /// <summary>
        /// Nullable, unlike ItemIndex: a missing row index arrives as null, but a missing item
        /// index arrives as 0.
        /// </summary>
        [DataMember]
        public int? RowIndex { get; set; }
        [DataMember]
        public string FormTemplateControlId { get; set; }
        [DataMember]
        public bool IsReadOnly { get; set; }
        [DataMember]
        public string FormTemplateControlsContentId { get; set; }
        [DataMember]
        public bool Isdeleted { get; set; }
    }
}
