/*
 * Counts defects for a vessel dashboard: due, overdue, open and closed technical, needing
 * off-hire, and with an open order.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VesselDashboard
{
    [DataContract]
    public class DefectManager
    {
        /// <summary>
        /// Each count is a plain int and reads 0 when not sent.
        /// </summary>
        [DataMember]
        public int DueCount { get; set; }
        [DataMember]
        public int OverdueCount { get; set; }
        [DataMember]
        public int TechnicalOpenDefectCount { get; set; }
        [DataMember]
        public int TechnicalClosedDefectCount { get; set; }
        [DataMember]
        public int OffHireRequiredCount { get; set; }
        [DataMember]
        public int DefectWithOpenOrderCount { get; set; }
    }
}
