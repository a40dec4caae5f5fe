/*
 * Returns a user's id, name and login email as three strings, serialized under their camel-case
 * names.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Approval
{
    [DataContract]
    public class UserEmailDetailResponse
    {
        [DataMember]
        public string loginUserEmail { get; set; }
        [DataMember]
        public string userId { get; set; }
        [DataMember]
        public string userName { get; set; }
    }
}
