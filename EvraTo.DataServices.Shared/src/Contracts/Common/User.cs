/*
 * Describes a user by id and display name, with company, department and site details, a list of
 * roles and a primary role.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class User
    {
        [DataMember]
        public string UserId { get; set; }

        [DataMember]
        public string UserDisplayName { get; set; }

        [DataMember]
        public List<Role> Roles { get; set; }

        /// <summary>
        /// Virtual, so a derived class may override it. Nothing here requires it to be one of the
        /// entries in Roles.
        /// </summary>
        [DataMember]
        public virtual Role PrimaryRole { get; set; }

        [DataMember]
        public string UserCompany { get; set; }

        [DataMember]
        public string DepartmentId { get; set; }

        [DataMember]
        public string SiteType { get; set; }

        [DataMember]
        public string SiteId { get; set; }
    }
}
