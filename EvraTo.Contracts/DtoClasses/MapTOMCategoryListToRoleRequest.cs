/*
 * Asks for a list of category ids to be mapped to one role. CategoryIds can be null or empty, and
 * because it is a List it can also hold duplicates.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class MapTOMCategoryListToRoleRequest
    {
        [DataMember]
        public string RoleId { get; set; }
        [DataMember]
        public List<string> CategoryIds { get; set; }
    }
}
