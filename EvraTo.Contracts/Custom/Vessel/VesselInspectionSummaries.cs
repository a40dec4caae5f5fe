/*
 * Summarizes one vessel for inspection reporting as a data contract: identity fields, age as text,
 * the master, a risk profile number, and counts of inspections, findings and actions.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Vessel
{
    [DataContract]
    public class VesselInspectionSummaries
    {
        [DataMember]
        public DateTime? VesselBuilt { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VesselType { get; set; }
        /// <summary>
        /// VesselAge is a string while VesselBuilt is a nullable date, and nothing in this class
        /// derives one from the other.
        /// </summary>
        [DataMember]
        public string VesselAge { get; set; }
        [DataMember]
        public string ShipMaster { get; set; }
        /// <summary>
        /// RiskProfile and every count below are non-nullable ints, so a missing value reads as 0
        /// and cannot be told apart from a real zero.
        /// </summary>
        [DataMember]
        public int RiskProfile { get; set; }
        [DataMember]
        public int TotalInspections { get; set; }
        [DataMember]
        public int InspectionsDue { get; set; }
        [DataMember]
        public int InspectionsOverdue { get; set; }
        [DataMember]
        public int InspectionsWithFindingsOutstanding { get; set; }
        [DataMember]
        public int InspectionsWithFindingsOverdue { get; set; }
        [DataMember]
        public int TotalFindings { get; set; }
        [DataMember]
        public int FindingsOutstanding { get; set; }
        [DataMember]
        public int FindingsOverdue { get; set; }
        [DataMember]
        public int TotalActions { get; set; }
        /// <summary>
        /// IsNextPositionAvailable is a plain bool and defaults to false.
        /// </summary>
        [DataMember]
        public bool IsNextPositionAvailable { get; set; }
    }
}
