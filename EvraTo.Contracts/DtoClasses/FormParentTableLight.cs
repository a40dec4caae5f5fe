/*
 * Pairs a FormParentId with a TableName as a light lookup entry.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class FormParentTableLight
    {
        [DataMember]
        public string FormParentId { get; set; }
        [DataMember]
        public string TableName { get; set; }
    }
}
