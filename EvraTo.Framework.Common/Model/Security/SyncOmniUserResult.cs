/*
 * Sync outcome: IsSuccess is nullable, giving three states, and the message list may be null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Security
{
    [DataContract]
    public class SyncOmniUserResult
    {
        [DataMember]
        public bool? IsSuccess { get; set; }
        [DataMember]
        public List<SyncOmniUserResponseMessages> responseMessages { get; set; }
    }
}
