/*
 * Describes one field by a nullable id, a name, a data type name and an active flag that defaults
 * to false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class FieldDetails
    {
        [DataMember]
        public int? FieldId { get; set; }
        [DataMember]
        public string FieldName { get; set; }
        [DataMember]
        public string DataTypeName { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
    }
}
