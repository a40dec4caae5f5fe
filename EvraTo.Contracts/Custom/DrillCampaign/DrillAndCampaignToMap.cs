/*
 * Pairs a DcdId with a vessel id and an optional due date, one entry per mapping.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DrillCampaign
{
    [DataContract]
    public class DrillAndCampaignToMap
    {
        [DataMember]
        public string DcdId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
    }
}
