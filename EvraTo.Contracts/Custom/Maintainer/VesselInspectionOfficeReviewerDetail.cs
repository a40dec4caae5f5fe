/*
 * Lists one office reviewer for a vessel inspection, with user and role details, a primary role
 * name, a remark and a soft-delete flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Maintainer
{
    [DataContract]
    public class VesselInspectionOfficeReviewerDetail
    {
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string Remark { get; set; }
        /// <summary>
        /// RoleIdentifier and RoleName describe one role, while UserPrimaryRoleName is a separate
        /// field and may differ from them.
        /// </summary>
        [DataMember]
        public string RoleIdentifier { get; set; }
        [DataMember]
        public string RoleName { get; set; }
        [DataMember]
        public string UserId { get; set; }
        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public string VorId { get; set; }
        [DataMember]
        public string VstId { get; set; }
        [DataMember]
        public string UserPrimaryRoleName { get; set; }
    }
}
