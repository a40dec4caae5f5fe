/*
 * Names alerts to acknowledge: a list of AlertIds with a single VesselId for the whole list. The
 * list deserializes as null when it is omitted.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Maintainer
{
    [DataContract]
    public class AcknowledgeAlertDetails
    {
        [DataMember]
        public List<string> AlertIds { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
