/*
 * Holds one option as a description and an int value, plus a default flag. Value is a plain int,
 * so an omitted value reads as 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DrillCampaign
{
    [DataContract]
    public class DrillCampaignOverviewFilterResponse
    {
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public int Value { get; set; }
        [DataMember]
        public bool IsDefault { get; set; }
    }
}
