/*
 * Asks for crew data to be synced for one pay id and crew id. The three bool flags read as false
 * when the serialized data omits them.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class SyncCrewDataRequest
    {
        [DataMember]
        public string PayId { get; set; }
        [DataMember]
        public bool ProcessEstimatedEarnings { get; set; }
        [DataMember]
        public bool IsDirectEmploymentClient { get; set; }
        [DataMember]
        public string Crewid { get; set; }
        [DataMember]
        public bool IsSingleVesselClient { get; set; }
    }
}
