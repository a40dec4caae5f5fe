/*
 * Flattened charter summary used for lookups: charter number, reference, type, name and dates,
 * start and end ports in two forms, vessel id and name, and crew, passenger and distance figures.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class CharterDetailLookup
    {
        /// <summary>
        /// CharterNumber is a string while CharterVoyage is int?, so the voyage can be absent even
        /// when a number is present.
        /// </summary>
        [DataMember]
        public string CharterNumber { get; set; }
        [DataMember]
        public DateTime? CharterEndDate { get; set; }
        [DataMember]
        public string CharterId { get; set; }
        [DataMember]
        public string CharterRefNumber { get; set; }
        [DataMember]
        public DateTime? CharterStartDate { get; set; }
        [DataMember]
        public string CharterType { get; set; }
        [DataMember]
        public string CharterVessel { get; set; }
        [DataMember]
        public int? CharterVoyage { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string EndPortName { get; set; }
        [DataMember]
        public int? PassengerCount { get; set; }
        [DataMember]
        public string StartPortName { get; set; }
        [DataMember]
        public DateTime? CpDate { get; set; }
        [DataMember]
        public int? CrewCount { get; set; }
        [DataMember]
        public int? SuperNumaries { get; set; }
        [DataMember]
        public decimal? TotalDistance { get; set; }
        [DataMember]
        public int? ProjectCrewCount { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string CharterName { get; set; }
        /// <summary>
        /// StartPort and EndPort sit beside StartPortName and EndPortName, so each port travels as
        /// two separate strings that must be kept consistent.
        /// </summary>
        [DataMember]
        public string StartPort { get; set; }
        [DataMember]
        public string EndPort { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
