/*
 * Summarises a role by TroId and RoleName, with int user and category counts and an active flag.
 * When absent, these read as null, 0 and false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class PTOMRoleDetail
    {
        [DataMember]
        public string TroId { get; set; }
        [DataMember]
        public int UserCount { get; set; }
        [DataMember]
        public int CategoryCount { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public string RoleName { get; set; }
    }
}
