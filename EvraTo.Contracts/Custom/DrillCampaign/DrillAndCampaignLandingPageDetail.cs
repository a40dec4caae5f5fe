/*
 * Per-vessel summary counts for drills, campaigns, tests, trainings, reschedules and items
 * awaiting approval.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DrillCampaign
{
    [DataContract]
    public class DrillAndCampaignLandingPageDetail
    {
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// All counts are plain ints, so an omitted count arrives as zero.
        /// </summary>
        [DataMember]
        public int DrillCount { get; set; }
        [DataMember]
        public int CampaignCount { get; set; }
        [DataMember]
        public int TestCount { get; set; }
        [DataMember]
        public int TrainingCount { get; set; }
        [DataMember]
        public int RescheduleCount { get; set; }
        [DataMember]
        public int AwaitingApprovalCount { get; set; }
    }
}
