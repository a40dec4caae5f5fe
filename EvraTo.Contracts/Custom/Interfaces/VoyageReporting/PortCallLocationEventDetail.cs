/*
 * Event record for a port call, holding timing, delay details, flags, distance, fuel and
 * fresh-water totals, a list of fuel consumption entries and the ids that tie the event to a
 * vessel and position list. Most numeric members are nullable, so "not reported" differs from
 * zero, but the two fresh-water totals are plain decimals that fall back to 0. Member names,
 * including the lowercase vesselId and positionListId, become wire names unchanged.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Interfaces.VoyageReporting
{
    [DataContract]
    public class PortCallLocationEventDetail
    {
        [DataMember]
        public string DelayReason { get; set; }
        [DataMember]
        public bool IsDelay { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        /// <summary>
        /// TimeSpan serializes as an XML duration, so 90 minutes is written as PT1H30M.
        /// </summary>
        [DataMember]
        public TimeSpan? TimeElapsed { get; set; }
        /// <summary>
        /// Lop, OffHire, PsfIsIncompleteEvent and ApplicableForRob are three-state flags: null,
        /// true or false.
        /// </summary>
        [DataMember]
        public bool? Lop { get; set; }
        [DataMember]
        public bool? OffHire { get; set; }
        [DataMember]
        public decimal? Distance { get; set; }
        /// <summary>
        /// Each fuel total is a nullable decimal, so an unreported grade travels as null instead of
        /// 0.
        /// </summary>
        [DataMember]
        public decimal? TotalFo { get; set; }
        [DataMember]
        public decimal? TotalLsfo { get; set; }
        [DataMember]
        public decimal? TotalDo { get; set; }
        [DataMember]
        public decimal? TotalGo { get; set; }
        [DataMember]
        public decimal? TotalLng { get; set; }
        [DataMember]
        public decimal? TotalLngCargo { get; set; }
        [DataMember]
        public bool? PsfIsIncompleteEvent { get; set; }
        [DataMember]
        public decimal? TotalPropane { get; set; }
        [DataMember]
        public decimal? TotalButane { get; set; }
        [DataMember]
        public bool? ApplicableForRob { get; set; }
        [DataMember]
        public decimal? DelayDuration { get; set; }
        /// <summary>
        /// FwDomestic and FwTechnical are non-nullable, so an omitted value arrives as 0.
        /// </summary>
        [DataMember]
        public decimal FwDomestic { get; set; }
        [DataMember]
        public decimal FwTechnical { get; set; }
        /// <summary>
        /// A null list and an empty list serialize differently (nil versus empty element), so
        /// callers can tell "not loaded" from "no entries".
        /// </summary>
        [DataMember]
        public System.Collections.Generic.List<EvraTo.Framework.Common.DataServiceContracts.Custom.VoyageReporting.PortEventAttributeData> FuelConsumptions { get; set; }
        [DataMember]
        public string PpfId { get; set; }
        /// <summary>
        /// IsTimeElapsedVisible is a plain display flag that defaults to false.
        /// </summary>
        [DataMember]
        public bool IsTimeElapsedVisible { get; set; }
        [DataMember]
        public string EventId { get; set; }
        [DataMember]
        public string EventName { get; set; }
        /// <summary>
        /// The lowercase first letter of vesselId is part of the wire name.
        /// </summary>
        [DataMember]
        public string vesselId { get; set; }
        [DataMember]
        public string positionListId { get; set; }
        [DataMember]
        public string DvrId { get; set; }
        [DataMember]
        public string PlkIdEventVerificationStatus { get; set; }
    }
}
