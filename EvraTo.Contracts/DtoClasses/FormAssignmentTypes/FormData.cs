/*
 * Holds one field's name and string value. Its nullable RowIndex can stay null when a value is not
 * tied to a row.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.FormAssignmentTypes
{
    [DataContract]
    public class FormData
    {
        [DataMember]
        public string FieldName { get; set; }
        [DataMember]
        public string FieldValue { get; set; }
        [DataMember]
        public int? RowIndex { get; set; }
    }
}
