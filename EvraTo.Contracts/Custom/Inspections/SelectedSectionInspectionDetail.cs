/*
 * Row for one inspection in a section view, with optional dates, a location string and an
 * attachment count.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class SelectedSectionInspectionDetail
    {
        [DataMember]
        public string InspectionId { get; set; }
        /// <summary>
        /// All three dates are nullable, so an open inspection can send ClosedDate as null.
        /// </summary>
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public DateTime? ClosedDate { get; set; }
        [DataMember]
        public string Where { get; set; }
        /// <summary>
        /// The count is nullable, so "unknown" (null) differs from zero attachments.
        /// </summary>
        [DataMember]
        public int? AttachmentCount { get; set; }
    }
}
