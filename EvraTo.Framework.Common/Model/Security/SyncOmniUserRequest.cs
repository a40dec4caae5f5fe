/*
 * User record sent to sync a user: ids and names, company, email and whether it is confirmed, job
 * title, status, the applications array, and flags for activation, internal users and notification
 * emails.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Security
{
    [DataContract]
    public class SyncOmniUserRequest
    {
        /// <summary>
        /// An array rather than a list; it may be null or empty and is carried as given.
        /// </summary>
        [DataMember]
        public string[] Applications { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string Email { get; set; }
        [DataMember]
        public bool EmailConfirmed { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public bool IsAllowUserToActivate { get; set; }
        /// <summary>
        /// Unlike the other flags, IsInternal is bool? and can be null; the plain bool flags
        /// default to false when absent.
        /// </summary>
        [DataMember]
        public bool? IsInternal { get; set; }
        [DataMember]
        public bool IsSendActivationEmail { get; set; }
        [DataMember]
        public bool IsSendMailToClientGroup { get; set; }
        [DataMember]
        public string JobTitle { get; set; }
        [DataMember]
        public string LastName { get; set; }
        /// <summary>
        /// A non-nullable int, so an omitted StatusId arrives as 0.
        /// </summary>
        [DataMember]
        public int StatusId { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public string UserId { get; set; }
        [DataMember]
        public string UserName { get; set; }
    }
}
