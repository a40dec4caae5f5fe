/*
 * Serializable summary of inspection figures for one vessel. It holds counts of inspections,
 * findings and actions, due and overdue totals, a risk profile number, the master's name, and
 * vessel details such as name, type, age and build date.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.OfficeInspection
{
    [DataContract]
    public class OfficeInspectionSummaries
    {
        /// <summary>
        /// Every count is a plain Int32, so an unset count reads 0 and cannot be told apart from a
        /// real zero.
        /// </summary>
        [DataMember]
        public global::System.Int32 FindingsOutstanding { get; set; }
        [DataMember]
        public global::System.Int32 FindingsOverdue { get; set; }
        [DataMember]
        public global::System.Int32 InspectionsDue { get; set; }
        [DataMember]
        public global::System.Int32 InspectionsOverdue { get; set; }
        [DataMember]
        public global::System.Int32 InspectionsWithFindingsOutstanding { get; set; }
        [DataMember]
        public global::System.Int32 InspectionsWithFindingsOverdue { get; set; }
        [DataMember]
        public bool IsNextPositionAvailable { get; set; }
        [DataMember]
        public global::System.Int32 RiskProfile { get; set; }
        [DataMember]
        public string ShipMaster { get; set; }
        [DataMember]
        public global::System.Int32 TotalActions { get; set; }
        [DataMember]
        public global::System.Int32 TotalFindings { get; set; }
        [DataMember]
        public global::System.Int32 TotalInspections { get; set; }
        /// <summary>
        /// VesselAge is a string while VesselBuilt is a nullable date, and nothing here derives one
        /// from the other.
        /// </summary>
        [DataMember]
        public string VesselAge { get; set; }
        [DataMember]
        public global::System.Nullable<System.DateTime> VesselBuilt { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public global::System.String VesselType { get; set; }
    }
}
