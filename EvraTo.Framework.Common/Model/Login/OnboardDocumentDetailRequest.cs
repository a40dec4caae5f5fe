/*
 * Asks for onboard document details for one DctId, narrowed by lists of SourceIds and SsmIds.
 * Either list is null unless assigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Login
{
    [DataContract]
    public class OnboardDocumentDetailRequest
    {
        [DataMember]
        public string DctId { get; set; }
        [DataMember]
        public List<string> SourceIds { get; set; }
        [DataMember]
        public List<string> SsmIds { get; set; }
    }
}
