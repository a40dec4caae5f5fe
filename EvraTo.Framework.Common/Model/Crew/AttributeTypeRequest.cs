/*
 * Asks for attribute types by type id and group id, optionally only active ones.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class AttributeTypeRequest
    {
        [DataMember]
        public string AttributeTypeId { get; set; }
        [DataMember]
        public string AttributeGroupId { get; set; }
        [DataMember]
        public bool IsFetchActiveAttributeType { get; set; }
    }
}
