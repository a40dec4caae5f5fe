/*
 * Links a vessel to a DvfId for a drill campaign, carrying an IsDeleted flag on the mapping.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.RTMomt
{
    [DataContract]
    public class DrillCampaignVesselMapping
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string DvfId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
