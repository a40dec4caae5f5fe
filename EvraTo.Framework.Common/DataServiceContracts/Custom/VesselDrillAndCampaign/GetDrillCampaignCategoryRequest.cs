/*
 * Carries two independent applicability flags, one for office and one for vessel, each false when
 * absent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.VesselDrillAndCampaign
{
    [DataContract]
    public class GetDrillCampaignCategoryRequest
    {
        [DataMember]
        public bool IsApplicableForOffice { get; set; }
        [DataMember]
        public bool IsApplicableForVessel { get; set; }
    }
}
