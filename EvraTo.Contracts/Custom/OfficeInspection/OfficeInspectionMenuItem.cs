/*
 * Serializable menu row for one inspection. It holds the id, type name, company, location,
 * inspection date, optional closing date, linked defect count and a list of InspectionsFilter
 * status values.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.OfficeInspection
{
    [DataContract]
    public class OfficeInspectionMenuItem
    {
        [DataMember]
        public List<InspectionsFilter> InspectionStatus { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        /// <summary>
        /// DateClosed is nullable while InspectionDate is not, so an unset InspectionDate reads as
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? DateClosed { get; set; }
        [DataMember]
        public DateTime InspectionDate { get; set; }
        [DataMember]
        public string InspectionId { get; set; }
        [DataMember]
        public string InspectionTypeName { get; set; }
        [DataMember]
        public int LinkedDefectCount { get; set; }
        [DataMember]
        public string Location { get; set; }
    }
}
