/*
 * Holds one crew travel record: booking, route, provider, status, cost and approval fields, and
 * its list of CrewTravelSegment entries. Provider, status and type are nullable integer codes, so
 * null means not set rather than code 0.
 */
using System;
using System.Collections.Generic;

namespace EvraTo.DataServices.ShipSure.DAL.ActionServices
{
    public class CrewTravelDetailMain
    {
        public string CrewId { get; set; }
        public string CurId { get; set; }
        /// <summary>
        /// The bool flags here and below default to false when not assigned, so an unset record
        /// reads as not cancelled, not okay to board and not an office visit.
        /// </summary>
        public bool IsCancelled { get; set; }
        public string LineupId { get; set; }
        public string ServiceId { get; set; }
        public string TravelBookingReference { get; set; }
        public string TravelFrom { get; set; }
        public string TravelId { get; set; }
        public int? TravelProvider { get; set; }
        public string TravelProviderName { get; set; }
        public int? TravelStatus { get; set; }
        public string TravelTo { get; set; }
        public int? TravelType { get; set; }
        /// <summary>
        /// Cost fields are nullable decimals; a null cost differs from a cost of 0 and must be
        /// checked before doing arithmetic.
        /// </summary>
        public decimal? TriCost { get; set; }
        public bool TriHasLoungeAccess { get; set; }
        public bool TriIsOkayToBoard { get; set; }
        public int? TriNumberOfFlights { get; set; }
        public string TriResponsibleForTravel { get; set; }
        public DateTime? DepartureDate { get; set; }
        public DateTime? ArrivalDate { get; set; }
        public string ResponsibleForTravelUserName { get; set; }
        public bool IsOfficeVisit { get; set; }
        public string TravelCluster { get; set; }
        public string TravelPIC { get; set; }
        public string TravelApprovedBy { get; set; }
        public string TravelApprovedByUserName { get; set; }
        public decimal? OnSignerTargetCost { get; set; }
        public decimal? OffSignerTargetCost { get; set; }
        public decimal? ActualCostInUSD { get; set; }
        /// <summary>
        /// No initializer, so this list is null until assigned; iterate only after a null check.
        /// </summary>
        public List<CrewTravelSegment> CrewTravelSegments { get; set; }
    }
}
