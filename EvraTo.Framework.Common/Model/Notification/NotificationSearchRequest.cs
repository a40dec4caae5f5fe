/*
 * Gathers the fields a notification search sends: an application id, a token, a reference
 * identifier, and the user's id and e-mail.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Notification
{
    [DataContract]
    public class NotificationSearchRequest
    {
        /// <summary>
        /// This is a non-nullable int, so an unset id goes out as 0.
        /// </summary>
        [DataMember]
        public int ApplicationId { get; set; }
        [DataMember]
        public string NotificationJwtToken { get; set; }
        [DataMember]
        public string ReferenceIdentifier { get; set; }
        [DataMember]
        public string UserEmailId { get; set; }
        [DataMember]
        public string UserId { get; set; }
    }
}
