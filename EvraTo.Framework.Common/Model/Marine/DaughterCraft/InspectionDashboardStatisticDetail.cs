/*
 * Carries inspection statistics for a dashboard: totals and open counts per inspection type, CoC
 * due and overdue counts, a detention count, finding totals, a risk rating and
 * LastVIRInspectionId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.DaughterCraft
{
    [DataContract]
    public class InspectionDashboardStatisticDetail
    {
        [DataMember]
        public int TotalOmvInspectionCount { get; set; }
        [DataMember]
        public int TotalPscInspectionCount { get; set; }
        [DataMember]
        public int CocInspectionDueCount { get; set; }
        [DataMember]
        public int CocInspectionOverdueCount { get; set; }
        [DataMember]
        public string LastVIRInspectionId { get; set; }
        [DataMember]
        public int OpenOMVInspectionCount { get; set; }
        [DataMember]
        public int OpenPSCInspectionCount { get; set; }
        [DataMember]
        public int OpenVIRInspectionCount { get; set; }
        [DataMember]
        public int PSCDetaintionCount { get; set; }
        /// <summary>
        /// These three members are strings while the other counts are int. A consumer must parse
        /// them before any arithmetic, and int.Parse throws on a null or non-numeric value.
        /// </summary>
        [DataMember]
        public string TotalOMVFindingCount { get; set; }
        [DataMember]
        public string TotalOMVRiskRating { get; set; }
        [DataMember]
        public string TotalPSCFindingCount { get; set; }
        [DataMember]
        public int TotalVIRInspectionCount { get; set; }
    }
}
