/*
 * Contract with a single member, the name of the latest ROB event.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class PortRobDraftSummary
    {
        [DataMember]
        public string LatestRobEventName { get; set; }
    }
}
