/*
 * Filters a daughter craft defect dashboard for one vessel with four independent flags: critical,
 * due in 30 days, open and overdue.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.DaughterCraft
{
    [DataContract]
    public class DaughterCraftDefectDashboardDetailsRequest
    {
        /// <summary>
        /// All four filters are plain bools, so any flag left unset is false.
        /// </summary>
        [DataMember]
        public bool ShowCriticalDefects { get; set; }
        [DataMember]
        public bool ShowDueIn30DaysDefects { get; set; }
        [DataMember]
        public bool ShowOpenDefects { get; set; }
        [DataMember]
        public bool ShowOverDueDefects { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
