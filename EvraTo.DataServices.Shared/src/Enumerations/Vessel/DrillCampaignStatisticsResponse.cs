/*
 * Carries one row of drill campaign statistics for a vessel and category across a data contract.
 * Only members marked DataMember are serialized.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    [DataContract]
    public class DrillCampaignStatisticsResponse
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string CategoryId { get; set; }
        [DataMember]
        public string CategoryName { get; set; }
        [DataMember]
        public int DueCount { get; set; }
        [DataMember]
        public int OverdueCount { get; set; }
        [DataMember]
        public int NotPlannedCount { get; set; }
        [DataMember]
        public bool IsMappedToVesselSchedule { get; set; }
        /// <summary>
        /// TotalCount is set on its own; nothing here derives it from DueCount, OverdueCount and
        /// NotPlannedCount.
        /// </summary>
        [DataMember]
        public int TotalCount { get; set; }
    }
}
