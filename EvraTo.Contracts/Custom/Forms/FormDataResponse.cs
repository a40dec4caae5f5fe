/*
 * One form field value as a name and a text, with a RowIndex so that repeated rows of the same
 * field can be told apart.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Forms
{
    [DataContract]
    public class FormDataResponse
    {
        [DataMember]
        public string FieldName { get; set; }
        [DataMember]
        public string FieldValue { get; set; }
        [DataMember]
        public int RowIndex { get; set; }
    }
}
