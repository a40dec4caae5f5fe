/*
 * Holds two string ids, VdcId and VesselId, sent together as one request; either one may be null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DrillCampaign
{
    [DataContract]
    public class DrillCampaignVesselTrackerHistoryRequest
    {
        [DataMember]
        public string VdcId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
