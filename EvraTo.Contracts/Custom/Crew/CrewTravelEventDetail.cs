/*
 * Describes one crew travel event as a data contract, with its date range, locator and cost codes,
 * links to a client, vessel, pay and service record, and flags for activity and header inclusion.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Crew;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewTravelEventDetail
    {
        [DataMember]
        public string CostCode { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        /// <summary>
        /// Typed as the shared CrewZENNOZAFlightType enumeration, so both ends must use the same
        /// enumeration definition.
        /// </summary>
        [DataMember]
        public CrewZENNOZAFlightType FlightType { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public bool IncludeInHeader { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public string LinkToClientId { get; set; }
        [DataMember]
        public string LinkToVesselId { get; set; }
        [DataMember]
        public string LocatorCode { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public string PayId { get; set; }
        [DataMember]
        public string ServiceId { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string TravelEventId { get; set; }
    }
}
