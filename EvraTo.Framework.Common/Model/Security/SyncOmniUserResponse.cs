/*
 * Wraps a SyncOmniUserResult under the lower-case member result, serialized by that name.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Security
{
    [DataContract]
    public class SyncOmniUserResponse
    {
        [DataMember]
        public SyncOmniUserResult result { get; set; }
    }
}
