/*
 * Carries a user's display name as the only serialized member.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class UserDetailEntityDetails
    {
        [DataMember]
        public string UsrDisplayName { get; set; }
    }
}
