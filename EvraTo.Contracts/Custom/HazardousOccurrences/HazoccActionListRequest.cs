/*
 * Request carrying an ImrId and a VesselId for fetching a list of actions.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class HazoccActionListRequest
    {
        [DataMember]
        public string ImrId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
