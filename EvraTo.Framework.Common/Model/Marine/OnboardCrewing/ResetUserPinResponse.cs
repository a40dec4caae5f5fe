/*
 * Serializable result of a PIN reset, returning a temporary PIN value together with a UserPinId
 * string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.OnboardCrewing
{
    [DataContract]
    public class ResetUserPinResponse
    {
        [DataMember]
        public string TempPin { get; set; }
        [DataMember]
        public string UserPinId { get; set; }
    }
}
