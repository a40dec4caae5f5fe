/*
 * Asks for a list of role ids to be mapped to one category. RoleIds can be null or empty, and
 * because it is a List it can also hold duplicates.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class MapTOMRoleListToCategoryRequest
    {
        [DataMember]
        public string CategoryId { get; set; }
        [DataMember]
        public List<string> RoleIds { get; set; }
    }
}
