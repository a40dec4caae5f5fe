/*
 * Aggregates one user's profile: login id, first, last and display names, email, title,
 * department, office, site, client, profile type, password, two flags, the user's roles and four
 * separate fleet lists.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Security
{
    [DataContract]
    public class UserDetailMain
    {
        [DataMember]
        public string EmailId { get; set; }
        /// <summary>
        /// Fleets, OfficeFleet, UserFleet and ClientFleet are four separate lists of the same
        /// UserFleetDetail type, and each is null unless filled.
        /// </summary>
        [DataMember]
        public List<UserFleetDetail> Fleets { get; set; }
        [DataMember]
        public List<UserFleetDetail> OfficeFleet { get; set; }
        [DataMember]
        public List<UserRoleDetail> Roles { get; set; }
        [DataMember]
        public string Title { get; set; }
        /// <summary>
        /// DepId here is a string, unlike the Departments enum used by
        /// GetUnMappedVesselsForOfficeFltRequest.DepId.
        /// </summary>
        [DataMember]
        public string DepId { get; set; }
        [DataMember]
        public string DisplayName { get; set; }
        [DataMember]
        public string OfficeName { get; set; }
        [DataMember]
        public string ClientId { get; set; }
        [DataMember]
        public string ClientName { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        /// <summary>
        /// IsAllowToSyncOmni and IsEmailUsedforLogin are plain bools, so both serialize as false
        /// when unset.
        /// </summary>
        [DataMember]
        public bool IsAllowToSyncOmni { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public string LoginIdOrPCN { get; set; }
        [DataMember]
        public string UserId { get; set; }
        [DataMember]
        public string SiteId { get; set; }
        [DataMember]
        public string SiteName { get; set; }
        [DataMember]
        public string SiteLocCode { get; set; }
        [DataMember]
        public string OfficeId { get; set; }
        [DataMember]
        public string UserPassword { get; set; }
        [DataMember]
        public string UserProfileType { get; set; }
        [DataMember]
        public bool IsEmailUsedforLogin { get; set; }
        [DataMember]
        public List<UserFleetDetail> UserFleet { get; set; }
        [DataMember]
        public List<UserFleetDetail> ClientFleet { get; set; }
    }
}
