/*
 * Extends User with account status, verification, lockout and link fields for an API user.
 * PrimaryRole is derived from the inherited Roles collection on each read instead of being stored.
 */
using System.Linq;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    public class ApiUser : User
    {
        [DataMember]
        public bool EmailIsUsername { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public LinkIdType? LinkIdType { get; set; }
        [DataMember]
        public string LinkId { get; set; }
        [DataMember]
        public string ApiUserId { get; set; }
        [DataMember]
        public string VerfiedPhoneNumber { get; set; }
        [DataMember]
        public bool PhoneNumberVerfied { get; set; }
        [DataMember]
        public bool EmailVerified { get; set; }
        [DataMember]
        public bool LockOutEnabled { get; set; }
        [DataMember]
        public int AccessFailedCount { get; set; }
        [DataMember]
        public bool IsLockedOut { get; set; }
        /// <summary>
        /// Read-only property: a null or empty Roles gives null, otherwise the first role marked
        /// IsPrimary, and if none is marked, the first role. For roles [A, B primary, C primary] it
        /// returns B; for [A, C] it returns A.
        /// </summary>
        [DataMember]
        public override Role PrimaryRole
        {
            get
            {
                if (Roles != null && Roles.Any())
                {
                    // Roles is enumerated again by each Any and First call, so every read walks it
                    // more than once.
                    if (Roles.Any(x => x.IsPrimary))
                    {
                        return Roles.First(x => x.IsPrimary);
                    }
                    else return Roles.FirstOrDefault();
                }
                return null;
            }
        }
        [DataMember]
        public string PortalClientName { get; set; }
        [DataMember]
        public string UserProfileTypeID { get; set; }

        [DataMember]
        public string UserProfileType { get; set; }
    }
}
