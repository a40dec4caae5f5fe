/*
 * Serializable request setting a user's active flag. ActiveStatus is a plain bool, so omitting it
 * means false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.OnboardCrewing
{
    [DataContract]
    public class UpdateUserActiveStatusRequest
    {
        [DataMember]
        public bool ActiveStatus { get; set; }
        [DataMember]
        public string UserId { get; set; }
    }
}
