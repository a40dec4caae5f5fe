/*
 * Request to reopen a report: it names the report by id, category, type, ship reference number and
 * incident date, and carries who reopened it, their comments and a status id.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class ReopenReportRequest
    {
        [DataMember]
        public string ReportId { get; set; }
        [DataMember]
        public string Category { get; set; }
        [DataMember]
        public string ReportType { get; set; }
        [DataMember]
        public string ShipReferenceNumber { get; set; }
        [DataMember]
        public DateTime? IncidentDate { get; set; }
        [DataMember]
        public string ReopenedBy { get; set; }
        [DataMember]
        public string ReopenComments { get; set; }
        [DataMember]
        public string StatusId { get; set; }
    }
}
