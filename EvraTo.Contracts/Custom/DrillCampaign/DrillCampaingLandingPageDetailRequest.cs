/*
 * Bundles category, status and vessel ids as strings. The type name, spelled as it is, is also its
 * default data-contract name, so renaming it changes the contract.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DrillCampaign
{
    [DataContract]
    public class DrillCampaingLandingPageDetailRequest
    {
        [DataMember]
        public string CategoryId { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}
