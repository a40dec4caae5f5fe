/*
 * Row shape for an incident list: identifiers and display text for the report, its vessel and its
 * classification, key dates, an overdue-action count and several boolean flags. Several values
 * come as text-and-identifier pairs, such as Status with StatusId and Class with ClassID.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class IncidentPreview
    {
        [DataMember]
        public string ShipReferenceNumber { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VesselType { get; set; }
        [DataMember]
        public string VesselMaster { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string Class { get; set; }
        [DataMember]
        public string ClassID { get; set; }
        /// <summary>
        /// ReportDate and IncidentDate are non-nullable and read as DateTime.MinValue when absent;
        /// only ReportCloseDate below can be null.
        /// </summary>
        [DataMember]
        public DateTime ReportDate { get; set; }
        [DataMember]
        public DateTime IncidentDate { get; set; }
        [DataMember]
        public int ActionsOverdueCount { get; set; }
        [DataMember]
        public DateTime? ReportCloseDate { get; set; }
        [DataMember]
        public string TypeID { get; set; }
        [DataMember]
        public string Severity { get; set; }
        [DataMember]
        public string SeverityDesc { get; set; }
        [DataMember]
        public string SubstandardActsComment { get; set; }
        [DataMember]
        public string SubstandardCondsComment { get; set; }
        [DataMember]
        public bool Deleted { get; set; }
        [DataMember]
        public bool ClosurePending { get; set; }
        /// <summary>
        /// Parent and child are two separate flags; the contract does not make them exclusive, so
        /// both may be true or both false.
        /// </summary>
        [DataMember]
        public bool IsParentReport { get; set; }
        [DataMember]
        public bool IsChildReport { get; set; }
        [DataMember]
        public string ShipOperation { get; set; }
        [DataMember]
        public string VesGenType { get; set; }
        [DataMember]
        public string TechOffice { get; set; }
    }
}
