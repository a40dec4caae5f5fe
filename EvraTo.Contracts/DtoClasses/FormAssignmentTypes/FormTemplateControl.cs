/*
 * Describes one control on a form template grid: its label, name and required flag, its row and
 * column position and span, a deletion flag and its content entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.FormAssignmentTypes
{
    [DataContract]
    public class FormTemplateControl
    {
        [DataMember]
        public List<EvraTo.Contracts.DtoClasses.FormTemplateTypes.FormTemplateControlTypes.FormTemplateControlsContent> FormTemplateControlsContents { get; set; }
        [DataMember]
        public string FormTemplateControlId { get; set; }
        /// <summary>
        /// Position and span are non-nullable ints that default to 0. Nothing here checks them
        /// against a grid width or for overlapping controls.
        /// </summary>
        [DataMember]
        public int ColumnSpan { get; set; }
        [DataMember]
        public bool IsRequired { get; set; }
        [DataMember]
        public string Label { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public int RowIndex { get; set; }
        [DataMember]
        public int ColumnIndex { get; set; }
        [DataMember]
        public bool Isdeleted { get; set; }
    }
}
