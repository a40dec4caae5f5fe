/*
 * One row of a drills and campaign overview as a data contract: a group name, four nullable totals
 * (due, not planned, overdue, reschedule) where null means no value rather than zero, vessel and
 * category keys and the vessel name.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.Superintendent
{
    [DataContract]
    public class DrillsAndCampaignOverviewResponseDetails
    {
        [DataMember]
        public string GroupName { get; set; }
        [DataMember]
        public int? TotalIsDue { get; set; }
        [DataMember]
        public int? TotalIsNotPlanned { get; set; }
        [DataMember]
        public int? TotalIsOverdue { get; set; }
        [DataMember]
        public int? TotalIsReschedule { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string CategoryId { get; set; }
        [DataMember]
        public string VdcId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
