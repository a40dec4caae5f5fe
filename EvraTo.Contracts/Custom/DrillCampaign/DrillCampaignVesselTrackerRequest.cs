/*
 * Wraps a single MaintainerId string as a serializable request.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DrillCampaign
{
    [DataContract]
    public class DrillCampaignVesselTrackerRequest
    {
        [DataMember]
        public string MaintainerId { get; set; }
    }
}
