/*
 * Carries a single user id as a data contract.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Common
{
    [DataContract]
    public class UserLoginLogDetail
    {
        [DataMember]
        public string UserId { get; set; }
    }
}
