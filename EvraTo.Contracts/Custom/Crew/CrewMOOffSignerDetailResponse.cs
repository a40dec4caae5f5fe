/*
 * Data contract for one crew member signing off. It carries the service and its dates, contract
 * and extension lengths with their units, and the days remaining. It also holds the mobiliser,
 * line-up and port, travel booking and itinerary, planning cell and manager, and onboard travel
 * status and provider with display codes and colours. Lock and history flags close it.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewMOOffSignerDetailResponse
    {
        [DataMember]
        public string ServiceId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string CrewPCN { get; set; }
        [DataMember]
        public DateTime? ServiceStartDate { get; set; }
        [DataMember]
        public DateTime? ServiceEndDate { get; set; }
        [DataMember]
        public int? ContractLength { get; set; }
        [DataMember]
        public string ContractLengthUnit { get; set; }
        [DataMember]
        public int? ExtenstionLength { get; set; }
        [DataMember]
        public string ExtentionLengthUnit { get; set; }
        [DataMember]
        public int? ContractDaysRemaining { get; set; }
        [DataMember]
        public string MobilisedByName { get; set; }
        [DataMember]
        public string LineupName { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public DateTime? LineupDate { get; set; }
        [DataMember]
        public string TravelBookingRef { get; set; }
        [DataMember]
        public string TriFrom { get; set; }
        [DataMember]
        public string TriTo { get; set; }
        [DataMember]
        public DateTime? RelieverTravelDepartureDate { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public string LineupComments { get; set; }
        [DataMember]
        public string PlanningCell { get; set; }
        [DataMember]
        public string PlanningManager { get; set; }
        [DataMember]
        public string OnBoardTravelStatusDescription { get; set; }
        [DataMember]
        public string OnBoardTravelStatusShortCode { get; set; }
        [DataMember]
        public string OnBoardTravelStatusColorCode { get; set; }
        [DataMember]
        public bool IsOnboardCrewHasFlightDetails { get; set; }
        [DataMember]
        public int? OnboardTravelProviderId { get; set; }
        [DataMember]
        public string OnboardTravelProviderDesc { get; set; }
        [DataMember]
        public string OnboardTravelProviderColorCode { get; set; }
        [DataMember]
        public string OnboardTravelProviderShortCode { get; set; }
        [DataMember]
        public int? OnboardStatusId { get; set; }
        [DataMember]
        public string TriId { get; set; }
        [DataMember]
        public string LineupId { get; set; }
        [DataMember]
        public string NatId { get; set; }
        [DataMember]
        public DateTime? ArrivalDate { get; set; }
        [DataMember]
        public DateTime? DepartureDate { get; set; }
        [DataMember]
        public bool IsHistorical { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public bool IsCrewLock { get; set; }
    }
}
