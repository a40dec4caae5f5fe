/*
 * Carries one charter's sea-passage figures for serialization: estimated per-day consumption in
 * loaded and ballast pairs, actual per-day values, drafts at departure and now, speeds, engine
 * readings, last event timestamps and the charter's Cht strings. Every value-type member is
 * nullable, so a figure that was never reported travels as null rather than zero.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    /// <summary>
    /// No Name or Namespace is set, so the contract name is the class name and the contract
    /// namespace follows the CLR namespace; renaming or moving the class changes the serialized
    /// contract.
    /// </summary>
    [DataContract]
    public class SeaPassageCharterDetail
    {
        /// <summary>
        /// Distances and revolutions are float while Rpm and the two power fields below are
        /// decimal; a float keeps about seven significant digits, so large totals lose precision
        /// that the decimal members would keep.
        /// </summary>
        [DataMember]
        public float? EstimatedDistance { get; set; }
        [DataMember]
        public float? TotalDistance { get; set; }
        [DataMember]
        public float? TotalRevolution { get; set; }
        /// <summary>
        /// Estimated per-day fields come in loaded and ballast pairs, and the LNG ones also split
        /// into plain and Cargo variants; the Actual fields have no such split, and
        /// ActualLngCargoPerDay sits further down, after the event dates.
        /// </summary>
        [DataMember]
        public float? EstimatedLoadedFoPerDay { get; set; }
        [DataMember]
        public float? EstimatedBallastFoPerDay { get; set; }
        [DataMember]
        public float? EstimatedLoadedLsFoPerDay { get; set; }
        [DataMember]
        public float? EstimatedBallastLsFoPerDay { get; set; }
        [DataMember]
        public float? EstimatedLoadedGoPerDay { get; set; }
        [DataMember]
        public float? EstimatedBallastGoPerDay { get; set; }
        [DataMember]
        public float? EstimatedLoadedDoPerDay { get; set; }
        [DataMember]
        public float? EstimatedBallastDoPerDay { get; set; }
        [DataMember]
        public float? EstimatedLoadedLngPerDay { get; set; }
        [DataMember]
        public float? EstimatedLoadedLngCargoPerDay { get; set; }
        [DataMember]
        public float? EstimatedBallastLngPerDay { get; set; }
        [DataMember]
        public float? EstimatedBallastLngCargoPerDay { get; set; }
        [DataMember]
        public float? ActualFoPerDay { get; set; }
        [DataMember]
        public float? ActualLsFoPerDay { get; set; }
        [DataMember]
        public float? ActualGoPerDay { get; set; }
        [DataMember]
        public float? ActualDoPerDay { get; set; }
        [DataMember]
        public float? ActualLngPerDay { get; set; }
        /// <summary>
        /// The Departure drafts and the unprefixed drafts are two separate fore, aft, mid and mean
        /// sets; nothing here derives either mean from the other three values.
        /// </summary>
        [DataMember]
        public float? DepartureForeDraft { get; set; }
        [DataMember]
        public float? DepartureAftDraft { get; set; }
        [DataMember]
        public float? DepartureMidDraft { get; set; }
        [DataMember]
        public float? DepartureMeanDraft { get; set; }
        [DataMember]
        public float? ForeDraft { get; set; }
        [DataMember]
        public float? AftDraft { get; set; }
        [DataMember]
        public float? MidDraft { get; set; }
        [DataMember]
        public float? MeanDraft { get; set; }
        [DataMember]
        public float? EstimatedBallastSpeed { get; set; }
        [DataMember]
        public float? EstimatedLoadedSpeed { get; set; }
        [DataMember]
        public float? ActualSpeed { get; set; }
        [DataMember]
        public decimal? Rpm { get; set; }
        [DataMember]
        public decimal? MainEnginePower { get; set; }
        [DataMember]
        public decimal? DieselEnginePower { get; set; }
        [DataMember]
        public DateTime? LastReportedEvent { get; set; }
        [DataMember]
        public DateTime? LastReportedEventDate { get; set; }
        [DataMember]
        public float? ActualLngCargoPerDay { get; set; }
        [DataMember]
        public string ChtNum { get; set; }
        [DataMember]
        public string ChtType { get; set; }
        [DataMember]
        public string ChtVessel { get; set; }
        [DataMember]
        public string ChtVoyage { get; set; }
        [DataMember]
        public string ChtCompanyCode { get; set; }
    }
}
