/*
 * Carries two lists of identifier strings, fleetIds and vesselIds, sent together. Either list may
 * be null or empty on its own.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VLink
{
    [DataContract]
    public class CreateObserverGroupByVesselsRequest
    {
        [DataMember]
        public List<string> fleetIds { get; set; }
        [DataMember]
        public List<string> vesselIds { get; set; }
    }
}
