using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DrillCampaign
{
    [DataContract]
    public class MarineMaintenanceStartParameter
    {
        [DataMember]
        public string DrillCampaignId { get; set; }
    }
}
