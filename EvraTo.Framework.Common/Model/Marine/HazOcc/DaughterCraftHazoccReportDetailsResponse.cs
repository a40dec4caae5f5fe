/*
 * Serializable report row: vessel, identifier and ship reference number, type, category, class,
 * status and actual severity as id/name pairs, incident, report and closed dates, deleted and
 * work-related flags, and an application id and name.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.HazOcc
{
    [DataContract]
    public class DaughterCraftHazoccReportDetailsResponse
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string ShipReferenceNumber { get; set; }
        [DataMember]
        public string TypeId { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string CategoryId { get; set; }
        [DataMember]
        public string Category { get; set; }
        [DataMember]
        public string ClassId { get; set; }
        [DataMember]
        public string Class { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string Status { get; set; }
        /// <summary>
        /// The three dates are nullable, so a report with no closed date carries null in
        /// ClosedDate.
        /// </summary>
        [DataMember]
        public DateTime? IncidentDate { get; set; }
        [DataMember]
        public DateTime? ReportDate { get; set; }
        /// <summary>
        /// ActualSeverity is declared before its id here, the reverse of the other pairs;
        /// serialization order is alphabetical, so this has no effect on the wire.
        /// </summary>
        [DataMember]
        public string ActualSeverity { get; set; }
        [DataMember]
        public string ActualSeverityId { get; set; }
        /// <summary>
        /// IsDeleted and IsWorkRelated are plain bools, reading false when the data omits them.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public DateTime? ClosedDate { get; set; }
        [DataMember]
        public bool IsWorkRelated { get; set; }
        [DataMember]
        public string AppId { get; set; }
        [DataMember]
        public string ApplicationName { get; set; }
        [DataMember]
        public string ReportTitle { get; set; }
    }
}
