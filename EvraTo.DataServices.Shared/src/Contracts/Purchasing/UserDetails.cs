/*
 * Describes one user. It covers identity and login, names and e-mail, title, office, department
 * and current site, primary role, profile type, and client. It also holds last login and
 * password-change timestamps and flags for deletion and e-mail login. All of these are plain
 * serialized values with no logic.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class UserDetails
    {
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public string Email { get; set; }
        [DataMember]
        public string Title { get; set; }
        /// <summary>
        /// DisplayName and UsrDisplayName are separate members with their own wire names; the class
        /// does not keep them equal.
        /// </summary>
        [DataMember]
        public string DisplayName { get; set; }
        [DataMember]
        public string LoginId { get; set; }
        [DataMember]
        public string OfficeName { get; set; }
        [DataMember]
        public string OfficeId { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
        [DataMember]
        public string DepartmentId { get; set; }
        /// <summary>
        /// A plain bool, so an omitted value reads as false.
        /// </summary>
        [DataMember]
        public bool IsUserDeleted { get; set; }
        [DataMember]
        public string PNCNumber { get; set; }
        [DataMember]
        public string CurrentSiteName { get; set; }
        [DataMember]
        public string CurrentSiteId { get; set; }
        [DataMember]
        public string PrimaryRole { get; set; }     // Primary Role of user
        /// <summary>
        /// Nullable, so an absent timestamp travels as null rather than DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? LastLoggedInDate { get; set; }     
        [DataMember]
        public DateTime? LastPasswordChangedDate { get; set; }     
        /// <summary>
        /// The code and its description travel as two independent strings; nothing checks that they
        /// match.
        /// </summary>
        [DataMember]
        public string UserProfileTypeCode { get; set; }     
        [DataMember]
        public string UserProfileTypeDesc { get; set; }     
        [DataMember]
        public string ClientId { get; set; }     
        [DataMember]
        public string ClientName { get; set; }     
        [DataMember]
        public bool IsEmailUseForLogin { get; set; }     
        [DataMember]
        public string UsrDisplayName { get; set; }
    }

    
}
