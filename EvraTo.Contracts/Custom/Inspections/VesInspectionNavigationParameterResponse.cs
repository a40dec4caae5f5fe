/*
 * Navigation data for a finding: its inspection and type ids, the vessel id and name, the
 * inspection dates and two state flags.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class VesInspectionNavigationParameterResponse
    {
        [DataMember]
        public string FindingId { get; set; }
        /// <summary>
        /// The dates are nullable, so an inspection that has not closed can send
        /// InspectionClosedDate as null.
        /// </summary>
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string InspectionId { get; set; }
        [DataMember]
        public string InspectionTypeId { get; set; }
        /// <summary>
        /// IsAuditInspection and IsDeleted are plain flags that default to false.
        /// </summary>
        [DataMember]
        public bool IsAuditInspection { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public DateTime? InspectionClosedDate { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
