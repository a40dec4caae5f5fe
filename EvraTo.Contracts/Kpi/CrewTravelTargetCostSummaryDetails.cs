/*
 * One crew member's travel booking with its target and actual cost, as a data contract. Both costs
 * are nullable decimals carried with a single CurrencyId. Nothing here computes their difference,
 * and a missing cost stays null, not 0.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Kpi
{
    [DataContract]
    public class CrewTravelTargetCostSummaryDetails
    {
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string CrewForeName { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewPcn { get; set; }
        [DataMember]
        public string CrewRank { get; set; }
        [DataMember]
        public string LineupName { get; set; }
        [DataMember]
        public string LineupId { get; set; }
        [DataMember]
        public string BookingStatus { get; set; }
        [DataMember]
        public string TravelFrom { get; set; }
        [DataMember]
        public string TravelTo { get; set; }
        /// <summary>
        /// ArrivalDate and DepartureDate are independent nullable values; nothing here checks their
        /// order.
        /// </summary>
        [DataMember]
        public DateTime? ArrivalDate { get; set; }
        [DataMember]
        public DateTime? DepartureDate { get; set; }
        [DataMember]
        public decimal? TargetCost { get; set; }
        [DataMember]
        public decimal? ActualCost { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
    }
}
