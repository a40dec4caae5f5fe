/*
 * Holds an active flag, a critical flag and a title for serialization as a data contract. Flags
 * that are not set arrive as false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DrillCampaign
{
    [DataContract]
    public class DrillCampaignMaintainerFilter
    {
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public bool IsCritical { get; set; }
        [DataMember]
        public string Title { get; set; }
    }
}
