/*
 * Request to set a user's PCNNumber, naming the user by UserId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Security
{
    [DataContract]
    public class UpdateUserPCNNumberRequest
    {
        [DataMember]
        public string PCNNumber { get; set; }
        [DataMember]
        public string UserId { get; set; }
    }
}
