/*
 * Describes one crew service or availability period, with vessel, contract dates and length,
 * status, rank, planning status, event, display colours and flags. Dates are nullable, so an open
 * period can leave either end unset.
 */
using System;

namespace EvraTo.DataServices.ShipSure.DAL.DataAccess
{
    public class CrewServiceRecord
    {
        public string ServiceId { get; set; }
        public string VesselId { get; set; }
        public string VesselName { get; set; }
        public string VesselFlag { get; set; }
        public DateTime? ContractStartDate { get; set; }
        public DateTime? ContractEndDate { get; set; }
        /// <summary>
        /// The length is an integer whose meaning depends on ContractLengthUnit, a free-form
        /// string; compare lengths only when their units match.
        /// </summary>
        public int? ContractLength { get; set; }
        public string ContractLengthUnit { get; set; }
        public string CrewStatusId { get; set; }
        public string CrewStatus { get; set; }
        public string RankId { get; set; }
        public string Rank { get; set; }
        public string PlanningStatusId { get; set; }
        public string PlanningStatus { get; set; }
        public int? SetActiveStatusId { get; set; }
        public string EventId { get; set; }
        public string EventShortCode { get; set; }
        public string EventDescription { get; set; }
        public DateTime? AvailableFromDate { get; set; }
        public DateTime? PreferredOnBoardDate { get; set; }
        /// <summary>
        /// Colours are plain strings, and nothing here checks their format.
        /// </summary>
        public string BackgroundColor { get; set; }
        public string ForegroundColor { get; set; }
        public string BorderColor { get; set; }
        public string CrewId { get; set; }
        public int? RestrictType { get; set; }
        /// <summary>
        /// These flags default to false when not set.
        /// </summary>
        public bool IsOverlap { get; set; }
        public bool IsAvailabilityRecord { get; set; }
        public bool IsCrewAvailable { get; set; }
    }
}
