/*
 * Request for earlier inspections of one section, filtered by vessel, template, inspection type id
 * and an optional date range.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class SelectedSectionPreviousInspectionRequest
    {
        /// <summary>
        /// Nullable bounds let either end of the range be left open.
        /// </summary>
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public string InspectionId { get; set; }
        [DataMember]
        public string SectionId { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string TplId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VrpId { get; set; }
    }
}
