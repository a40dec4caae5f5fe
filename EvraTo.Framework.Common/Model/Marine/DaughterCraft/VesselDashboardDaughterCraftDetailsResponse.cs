/*
 * Holds per-vessel counts shown for a daughter craft on a vessel dashboard. These cover
 * certificates overdue by category, open and overdue defects, outstanding and overdue inspection
 * findings, and work orders split into current-month overdue, due and prior overdue.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.DaughterCraft
{
    [DataContract]
    public class VesselDashboardDaughterCraftDetailsResponse
    {
        [DataMember]
        public string AssignedToId { get; set; }
        [DataMember]
        public int CertificateMandatoryODCount { get; set; }
        [DataMember]
        public int CertificateNonMandatoryODCount { get; set; }
        [DataMember]
        public int CertificateStopSailingODCount { get; set; }
        [DataMember]
        public int DefectOpenCount { get; set; }
        [DataMember]
        public int DefectOverdueCount { get; set; }
        [DataMember]
        public int InspectionFindingOutstandingCount { get; set; }
        [DataMember]
        public int InspectionFindingOverdueCount { get; set; }
        /// <summary>
        /// The only nullable count. The class does not derive it from the others, so null means no
        /// total was supplied, while the int counts read 0 when unset.
        /// </summary>
        [DataMember]
        public int? TotalOverDueCount { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public int WOCurrentMonthOverdueCount { get; set; }
        [DataMember]
        public int WODueCount { get; set; }
        [DataMember]
        public int WOPriorOverdueCount { get; set; }
    }
}
