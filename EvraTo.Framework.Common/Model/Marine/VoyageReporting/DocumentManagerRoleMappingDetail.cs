/*
 * Pairs a role identifier and name with DmId, DfrId and VlkIdActionType strings and three bool
 * flags (checked, deleted, mapped to parent folder), each reading as false when unset.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class DocumentManagerRoleMappingDetail
    {
        [DataMember]
        public string RoleIdentifier { get; set; }
        [DataMember]
        public string RoleName { get; set; }
        [DataMember]
        public string DmId { get; set; }
        [DataMember]
        public bool IsChecked { get; set; }
        [DataMember]
        public string DfrId { get; set; }
        [DataMember]
        public string VlkIdActionType { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public bool IsMappedToParentFolder { get; set; }
    }
}
