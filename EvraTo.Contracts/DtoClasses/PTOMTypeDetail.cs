/*
 * Summarises a type by TypeId and TypeName, with an int mapped system area count and an active
 * flag. When absent, these deserialize as null, 0 and false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class PTOMTypeDetail
    {
        [DataMember]
        public string TypeId { get; set; }
        [DataMember]
        public int MappedSystemAreaCount { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public string TypeName { get; set; }
    }
}
