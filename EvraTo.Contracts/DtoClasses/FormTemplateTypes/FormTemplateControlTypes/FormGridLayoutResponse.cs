/*
 * Describes one grid column of a form layout by its type, integer ColumnIndex, display name and a
 * FieldName.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.FormTemplateTypes.FormTemplateControlTypes
{
    [DataContract]
    public class FormGridLayoutResponse
    {
        [DataMember]
        public string ColumnType { get; set; }
        [DataMember]
        public int ColumnIndex { get; set; }
        [DataMember]
        public string ColumnName { get; set; }
        [DataMember]
        public string FieldName { get; set; }
    }
}
