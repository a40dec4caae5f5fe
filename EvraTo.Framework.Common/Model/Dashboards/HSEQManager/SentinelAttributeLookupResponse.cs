/*
 * Returns one lookup value as a string, in answer to a lookup request.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.HSEQManager
{
    [DataContract]
    public class SentinelAttributeLookupResponse
    {
        [DataMember]
        public string LookupValue { get; set; }
    }
}
