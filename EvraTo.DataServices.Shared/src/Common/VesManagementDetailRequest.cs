/*
 * Sends a list of coyIds, which may be null or empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Common
{
    [DataContract]
    public class VesManagementDetailRequest
    {
        [DataMember]
        public List<string> coyIds { get; set; }
    }
}
