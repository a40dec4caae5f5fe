/*
 * Wraps a UserDetailMain for saving, with RefetchAfterSave as a flag for the receiver that is
 * false when omitted.
 */
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.Security;

namespace EvraTo.Framework.Common.Model.Security
{
    [DataContract]
    public class SaveUserDetailsRequest
    {
        [DataMember]
        public bool RefetchAfterSave { get; set; }
        [DataMember]
        public UserDetailMain UserDetail { get; set; }
    }
}
