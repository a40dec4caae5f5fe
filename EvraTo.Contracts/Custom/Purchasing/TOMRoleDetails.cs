/*
 * Pairs a role with its category and parent category, by id and name, plus an active flag, as a
 * data contract. Names travel beside ids, so the two can disagree if set separately.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Purchasing
{
    [DataContract]
    public class TOMRoleDetails
    {
        [DataMember]
        public string CategoryId { get; set; }
        [DataMember]
        public string CategoryName { get; set; }
        [DataMember]
        public string ParentCategoryId { get; set; }
        [DataMember]
        public string ParentCategoryName { get; set; }
        [DataMember]
        public string RoleName { get; set; }
        [DataMember]
        public string RoleId { get; set; }
        [DataMember]
        public bool IsRoleActive { get; set; }
    }
}
