/*
 * Returns one user's profile: names and contact details, login details, client, site, department
 * and office references, role, and profile type. Strings come back null when the service leaves
 * them out. IsEmailUseForLogin and IsUserDeleted fall back to false, so a missing flag reads the
 * same as a false one.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.SharedAPI
{
    [DataContract]
    public class UserDetailsResponse
    {
        [DataMember]
        public string OwnerId { get; set; }
        [DataMember]
        public string ClientId { get; set; }
        [DataMember]
        public string ClientName { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CurrentSiteId { get; set; }
        [DataMember]
        public string CurrentSiteName { get; set; }
        [DataMember]
        public string DepartmentId { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
        [DataMember]
        public string DfuId { get; set; }
        [DataMember]
        public string DisplayName { get; set; }
        [DataMember]
        public string DmId { get; set; }
        [DataMember]
        public string Email { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public bool IsEmailUseForLogin { get; set; }
        [DataMember]
        public bool IsUserDeleted { get; set; }
        /// <summary>
        /// This and LastPasswordChangedDate are nullable, so an absent date stays null instead of
        /// becoming DateTime.MinValue as it would for a plain DateTime.
        /// </summary>
        [DataMember]
        public DateTime? LastLoggedInDate { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public DateTime? LastPasswordChangedDate { get; set; }
        [DataMember]
        public string LoginId { get; set; }
        [DataMember]
        public string OfficeId { get; set; }
        [DataMember]
        public string OfficeName { get; set; }
        [DataMember]
        public string PNCNumber { get; set; }
        [DataMember]
        public string PrimaryRole { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public string UserProfileTypeCode { get; set; }
        [DataMember]
        public string UserProfileTypeDesc { get; set; }
    }
}
