/*
 * Serializable user search criteria. It holds login, name and profile fields; office, site, client
 * and PCNNumber identifiers; lists of departments, roles, responsibility types, department IDs and
 * role identifiers; and flags for new users, third-party filtering and primary roles. No
 * constructor runs, so unset lists stay null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class UserSearchRequest
    {
        [DataMember]
        public string LoginId { get; set; }

        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public string FirstName { get; set; }

        [DataMember]
        public string LastName { get; set; }

        /// <summary>
        /// Departments and roles appear twice: DepartmentList and RoleList hold typed values, while
        /// DepartmentIds and RoleIdentifiers hold plain strings.
        /// </summary>
        [DataMember]
        public List<Departments> DepartmentList { get; set; }

        [DataMember]
        public string ProfileType { get; set; }

        [DataMember]
        public string OfficeId { get; set; }

        /// <summary>
        /// Nullable, so a request can leave the deleted state unspecified instead of forcing true
        /// or false.
        /// </summary>
        [DataMember]
        public bool? IsDeleted { get; set; }

        [DataMember]
        public List<UserSecurityRole> RoleList { get; set; }

        [DataMember]
        public bool FetchNewUser { get; set; }

        [DataMember]
        public string PCNNumber { get; set; }

        [DataMember]
        public string SiteId { get; set; }

        [DataMember]
        public bool IsFilterThirdPartyUser { get; set; }

        [DataMember]
        public string ClientId { get; set; }

        [DataMember]
        public List<VesselResponsibilityType> ResponsibilityTypeList { get; set; }

        [DataMember]
        public List<string> DepartmentIds { get; set; }

        [DataMember]
        public List<string> RoleIdentifiers { get; set; }

        [DataMember]
        public bool FetchPrimaryRole { get; set; }
    }
}
