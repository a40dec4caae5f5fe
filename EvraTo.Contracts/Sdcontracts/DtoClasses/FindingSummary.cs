/*
 * Serializes a finding's vessel, inspection date, VstId, due date and DefId.
 */
using System;
using System.Runtime.Serialization;

namespace Sdcontracts.DtoClasses
{
    [DataContract]
    public class FindingSummary
    {
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public DateTime? InspectionDate { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VstId { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public string DefId { get; set; }
        /// <summary>
        /// These five properties are static and lack DataMember. They hold one value for all
        /// instances and are never part of the serialized contract, so a receiver never sees them.
        /// </summary>
        public static string AssignedTo { get; set; }
        public static string DateIssued { get; set; }
        public static string FindingTypeName { get; set; }
        public static string InspectionType { get; set; }
        public static string TechFleetName { get; set; }
    }
}
