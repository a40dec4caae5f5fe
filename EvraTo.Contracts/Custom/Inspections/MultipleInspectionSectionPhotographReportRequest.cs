/*
 * Request for a photograph report across several inspections, limited to one section, template,
 * vessel and an optional date range.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class MultipleInspectionSectionPhotographReportRequest
    {
        [DataMember]
        public DateTime? FromDate { get; set; }
        /// <summary>
        /// A null list serializes as a nil element and an empty list as an empty element, so the
        /// receiver can tell the two apart.
        /// </summary>
        [DataMember]
        public List<string> InspectionIds { get; set; }
        [DataMember]
        public ReportExportTypes ReportExportType { get; set; }
        [DataMember]
        public string SectionId { get; set; }
        /// <summary>
        /// Both bounds are nullable, which allows an open-ended range on either side.
        /// </summary>
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string TplId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
