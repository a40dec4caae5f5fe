/*
 * Serializable request naming the user whose PIN is to be reset, identified by UserId only.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.OnboardCrewing
{
    [DataContract]
    public class ResetUserPinRequest
    {
        [DataMember]
        public string UserId { get; set; }
    }
}
