/*
 * Holds a vessel dashboard's defect counts as a data contract, tagged with a
 * DefectManagerCountType. All counts are plain ints, so a missing member reads as 0. None of them
 * is computed from another inside this type, so a total and its sub-counts can disagree if the
 * sender fills them that way.
 */
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.Marine.Enumerations;

namespace EvraTo.Framework.Common.Model.Marine.VesselDashboard
{
    [DataContract]
    public class DefectManager
    {
        [DataMember]
        public DefectManagerCountType CountType { get; set; }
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
        [DataMember]
        public int DueInSevenDaysCount { get; set; }
        [DataMember]
        public int DueInThirtyDaysCount { get; set; }
        [DataMember]
        public int NewReportedInThirtyDaysCount { get; set; }
        [DataMember]
        public int OpenCount { get; set; }
    }
}
