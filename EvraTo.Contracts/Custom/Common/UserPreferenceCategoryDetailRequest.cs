/*
 * Looks up preference data by an identifier string and a user id.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Common
{
    [DataContract]
    public class UserPreferenceCategoryDetailRequest
    {
        [DataMember]
        public string UpcIdentifier { get; set; }
        [DataMember]
        public string UserId { get; set; }
    }
}
