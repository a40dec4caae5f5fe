/*
 * Pairs a user's name with its id; the lower-case member names are serialized as written.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Security
{
    [DataContract]
    public class UserDetailResponse
    {
        [DataMember]
        public string userName { get; set; }
        [DataMember]
        public string userId { get; set; }
    }
}
