/*
 * Serializable result row for a user search. It holds internal and external user IDs, full name,
 * forename and surname, department, email, location, company, mobile number, primary role name and
 * role identifier, all as strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class UserSearchResponse
    {
        [DataMember]
        public string UserId { get; set; }

        [DataMember]
        public string ExternalUserId { get; set; }

        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public string DepartmentName { get; set; }

        [DataMember]
        public string UserEmail { get; set; }

        [DataMember]
        public string UserLocation { get; set; }

        [DataMember]
        public string CompanyName { get; set; }

        [DataMember]
        public string UserMobileNo { get; set; }

        [DataMember]
        public string UserPrimaryRoleName { get; set; }

        [DataMember]
        public string RoleIdentifier { get; set; }

        [DataMember]
        public string UserForeName { get; set; }

        [DataMember]
        public string UserSurName { get; set; }
    }
}
