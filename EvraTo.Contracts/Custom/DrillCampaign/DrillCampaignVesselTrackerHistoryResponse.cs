/*
 * Carries one history entry: its VdhId, the last-done and due dates, and who last updated it and
 * when. Every date is nullable.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DrillCampaign
{
    [DataContract]
    public class DrillCampaignVesselTrackerHistoryResponse
    {
        [DataMember]
        public string VdhId { get; set; }
        [DataMember]
        public DateTime? LastDoneDate { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public string LastUpdatedBy { get; set; }
        [DataMember]
        public DateTime? LastUpdatedOn { get; set; }
    }
}
