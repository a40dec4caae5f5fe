/*
 * Describes one reporting row of a template: the document and its description, effective and
 * reporting date ranges, all-ranks and active flags, and audit fields.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewCompliance
{
    [DataContract]
    public class ComplianceTemplateReportingDetails
    {
        [DataMember]
        public string TdiId { get; set; }
        [DataMember]
        public string TdiDesc { get; set; }
        /// <summary>
        /// All four dates are nullable and no check here keeps a start before its end; an open end
        /// travels as null.
        /// </summary>
        [DataMember]
        public DateTime? EffectiveStartDate { get; set; }
        [DataMember]
        public DateTime? EffectiveEndDate { get; set; }
        [DataMember]
        public DateTime? ReportingStartDate { get; set; }
        [DataMember]
        public DateTime? ReportingEndDate { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public string DocId { get; set; }
        [DataMember]
        public string DocDesc { get; set; }
        [DataMember]
        public bool IsAllRanks { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
    }
}
