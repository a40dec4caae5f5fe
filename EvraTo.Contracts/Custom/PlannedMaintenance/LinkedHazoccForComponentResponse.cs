/*
 * Reports one report linked to a component as a data contract. Each lookup (parent report type,
 * category, classification, status, severity) appears as an id paired with its display text in the
 * same row, next to the reference number, description and component.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class LinkedHazoccForComponentResponse
    {
        /// <summary>
        /// Occurrence and report dates are separate nullable values; either may be null on its own.
        /// </summary>
        [DataMember]
        public DateTime? OccurrenceDate { get; set; }
        [DataMember]
        public DateTime? ReportDate { get; set; }
        /// <summary>
        /// Every id here is a plain string, so the contract leaves their format to whatever
        /// produces them.
        /// </summary>
        [DataMember]
        public string ImrId { get; set; }
        [DataMember]
        public string ParentReportTypeId { get; set; }
        [DataMember]
        public string ParentReportType { get; set; }
        [DataMember]
        public string CategoryTypeId { get; set; }
        [DataMember]
        public string CategoryType { get; set; }
        [DataMember]
        public string ClassificationId { get; set; }
        [DataMember]
        public string Classification { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string SeverityId { get; set; }
        [DataMember]
        public string Severity { get; set; }
        [DataMember]
        public string ReferenceNumber { get; set; }
        [DataMember]
        public string ReportDescription { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
    }
}
