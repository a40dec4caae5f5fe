/*
 * Gathers, for a single finding, the office, assignee, company and vessel it belongs to, plus the
 * ids, type and dates of its inspection and of the finding, ready for data contract serialization.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.HSEQManager
{
    /// <summary>
    /// One overdue office inspection finding.
    /// </summary>
    [DataContract]
    public class OfficeInspectionOverdueDetailsResponse
    {
        [DataMember]
        public string OfficeName { get; set; }

        [DataMember]
        public string AssignedTo { get; set; }

        [DataMember]
        public string CompanyName { get; set; }

        [DataMember]
        public string VesselId { get; set; }

        [DataMember]
        public string InspectionId { get; set; }

        [DataMember]
        public string FindingId { get; set; }

        /// <summary>
        /// DueDate and InspectionDate are nullable, so a finding sent without either date
        /// deserializes with null rather than a default date.
        /// </summary>
        [DataMember]
        public DateTime? DueDate { get; set; }

        [DataMember]
        public string InspectionFindingType { get; set; }

        [DataMember]
        public DateTime? InspectionDate { get; set; }

        [DataMember]
        public string InspectionType { get; set; }
    }
}
