/*
 * Summary row pairing a vessel with an inspection type, the last occurrence and the next due date.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class InspectionsDueSummary
    {
        /// <summary>
        /// LastOccured is nullable for the case of no earlier occurrence, while NextDue is a plain
        /// DateTime that defaults to DateTime.MinValue when unset.
        /// </summary>
        [DataMember]
        public DateTime? LastOccured { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string LastOccurranceInspectionId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public DateTime NextDue { get; set; }
        [DataMember]
        public string InspectionType { get; set; }
        /// <summary>
        /// LastOccuredEnd is a string, not a date, so parsing it is up to the reader.
        /// </summary>
        [DataMember]
        public string LastOccuredEnd { get; set; }
        [DataMember]
        public string TechFleetName { get; set; }
        [DataMember]
        public string InspectionTypeId { get; set; }
        /// <summary>
        /// InspectionInterval is a plain int and defaults to 0.
        /// </summary>
        [DataMember]
        public int InspectionInterval { get; set; }
    }
}
