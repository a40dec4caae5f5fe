/*
 * Requests lookup values for one or more lookup types, sent as a list of strings.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.HSEQManager
{
    [DataContract]
    public class SentinelAttributeLookupRequest
    {
        [DataMember]
        public List<string> LookupType { get; set; }
    }
}
