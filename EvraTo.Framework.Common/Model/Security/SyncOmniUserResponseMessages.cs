/*
 * One message from a user sync, as Message text with a Type string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Security
{
    [DataContract]
    public class SyncOmniUserResponseMessages
    {
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public string Type { get; set; }
    }
}
