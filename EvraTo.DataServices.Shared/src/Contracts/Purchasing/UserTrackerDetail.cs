/*
 * Carries a user id with an e-mail and a department name, as three strings that are null when
 * unset.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class UserTrackerDetail
    {
        [DataMember]
        public string UserId { get; set; }
        [DataMember]
        public string Email { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
    }
}
