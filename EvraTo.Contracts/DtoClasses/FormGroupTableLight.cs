/*
 * Describes a group table by GroupTableId, TableName and DisplayName, along with its
 * DescriptorColumnName string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class FormGroupTableLight
    {
        [DataMember]
        public string DescriptorColumnName { get; set; }
        [DataMember]
        public string DisplayName { get; set; }
        [DataMember]
        public string GroupTableId { get; set; }
        [DataMember]
        public string TableName { get; set; }
    }
}
