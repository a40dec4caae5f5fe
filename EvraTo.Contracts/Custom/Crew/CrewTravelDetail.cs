/*
 * Carries one crew travel record as a data contract: the vessel and rank, joining date and
 * contract length, route, booking and provider details, and the crew member's name, rank and
 * nationality. It also holds the linked lineup with its own dates, the cost, and who created and
 * accepted the travel. Every property is a plain auto-property marked [DataMember], so the type
 * holds no rules of its own, and any change of name or type changes the serialized contract.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewTravelDetail
    {
        [DataMember]
        public string TravelId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public DateTime? JoiningDate { get; set; }
        /// <summary>
        /// ContractDays is a non-nullable int paired with a ContractLengthUnit string; an unset
        /// value arrives as 0.
        /// </summary>
        [DataMember]
        public int ContractDays { get; set; }
        [DataMember]
        public string ContractLengthUnit { get; set; }
        [DataMember]
        public string TravelFrom { get; set; }
        [DataMember]
        public string TravelTo { get; set; }
        [DataMember]
        public string BookingReference { get; set; }
        /// <summary>
        /// Held as a plain int, not an enum, so no range is enforced here.
        /// </summary>
        [DataMember]
        public int ProviderType { get; set; }
        [DataMember]
        public string ProviderName { get; set; }
        [DataMember]
        public string FlightDetails { get; set; }
        [DataMember]
        public string HotelDetails { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string CrewPersonalRank { get; set; }
        [DataMember]
        public string CrewPersonalRankShortCode { get; set; }
        [DataMember]
        public string Nationality { get; set; }
        [DataMember]
        public string ServiceId { get; set; }
        /// <summary>
        /// Nullable bool, so null is distinct from false.
        /// </summary>
        [DataMember]
        public bool? IsCrewOnsigner { get; set; }
        [DataMember]
        public string LineupId { get; set; }
        [DataMember]
        public string TransferDetails { get; set; }
        [DataMember]
        public DateTime? DepartureDate { get; set; }
        [DataMember]
        public DateTime? ArrivalDate { get; set; }
        [DataMember]
        public int? BookingStatusId { get; set; }
        /// <summary>
        /// Decimal, unlike the double TravelCost in CrewTravelCostDetail, with its currency in a
        /// separate string.
        /// </summary>
        [DataMember]
        public decimal? TravelCost { get; set; }
        [DataMember]
        public string TravelCostCurrency { get; set; }
        [DataMember]
        public string LineupName { get; set; }
        [DataMember]
        public DateTime? LineupArrivalDate { get; set; }
        [DataMember]
        public DateTime? LineupDepartureDate { get; set; }
        [DataMember]
        public DateTime? TravelCreatedOn { get; set; }
        [DataMember]
        public string TravelCreatedBy { get; set; }
        [DataMember]
        public DateTime? TravelAcceptedOn { get; set; }
        [DataMember]
        public string TravelAcceptedBy { get; set; }
    }
}
