/*
 * Asks for a crew member's cloud document details within a line-up, keyed by crew, line-up and
 * service ids.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class GetCrewCloudDocumentDetailForLineupRequest
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string LineupId { get; set; }
        [DataMember]
        public string ServiceId { get; set; }
    }
}
