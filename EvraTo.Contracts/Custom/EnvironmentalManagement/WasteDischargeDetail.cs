/*
 * Describes one waste discharge as a serializable data contract. It holds the discharge's
 * identity, type and method, a start time and an optional end time, and the start and end
 * positions. It also holds the port or barge, the receiver, and the certifying person's id, names
 * and rank. Each position is split into a direction string and separate nullable degree and minute
 * decimals, so a position can be left wholly or partly unset. Identifiers and display values such
 * as PortName and the certifier names travel together in the same object.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Contracts.Custom.Common;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class WasteDischargeDetail
    {
        [DataMember]
        public string DischargeId { get; set; }
        /// <summary>
        /// Nullable, so a discharge can be sent with no type enum set. DischargeTypeId carries a
        /// separate string identifier alongside it, and neither is derived from the other here.
        /// </summary>
        [DataMember]
        public DischargeType? DischargeType { get; set; }
        [DataMember]
        public string DischargeTypeId { get; set; }
        [DataMember]
        public string CertifiedBy { get; set; }
        /// <summary>
        /// Not nullable: if this member is missing on deserialization, it takes the enum's zero
        /// value rather than null.
        /// </summary>
        [DataMember]
        public DischargeMethod DischargeMethod { get; set; }
        /// <summary>
        /// Unlike StartDate, which is a plain DateTime and reads DateTime.MinValue when absent, the
        /// end time may stay null.
        /// </summary>
        [DataMember]
        public DateTime? EndDate { get; set; }
        /// <summary>
        /// End position: the direction is free text, and the degrees and minutes are separate
        /// nullable decimals. Any of the three may be null independently.
        /// </summary>
        [DataMember]
        public string EndLatDirection { get; set; }
        [DataMember]
        public decimal? EndLatitudeDeg { get; set; }
        [DataMember]
        public decimal? EndLatitudeMin { get; set; }
        [DataMember]
        public string EndLongDirection { get; set; }
        [DataMember]
        public decimal? EndLongitudeDeg { get; set; }
        [DataMember]
        public decimal? EndLongitudeMin { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public DateTime StartDate { get; set; }
        /// <summary>
        /// Start position uses the same three-part shape as the end position: a direction string
        /// plus nullable degrees and minutes.
        /// </summary>
        [DataMember]
        public string StartLatDirection { get; set; }
        [DataMember]
        public decimal? StartLatitudeDeg { get; set; }
        [DataMember]
        public decimal? StartLatitudeMin { get; set; }
        [DataMember]
        public string StartLongDirection { get; set; }
        [DataMember]
        public decimal? StartLongitudeDeg { get; set; }
        [DataMember]
        public decimal? StartLongitudeMin { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VoyId { get; set; }
        [DataMember]
        public string ParentEnhId { get; set; }
        [DataMember]
        public decimal? ShipSpeed { get; set; }
        [DataMember]
        public List<HierarchyExplorerMappingDetail> HierarchyExplorerMapping { get; set; }
        [DataMember]
        public string PortIdentifier { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string BargeName { get; set; }
        [DataMember]
        public string CertifiedByFirstName { get; set; }
        [DataMember]
        public string CertifiedByLastName { get; set; }
        [DataMember]
        public string CertifiedByRankDescription { get; set; }
        [DataMember]
        public string Receiver { get; set; }
        [DataMember]
        public string EalIdOprationCarriedOut { get; set; }
        [DataMember]
        public string EnoId { get; set; }
        /// <summary>
        /// Plain int, so a missing value reads as 0 rather than null.
        /// </summary>
        [DataMember]
        public int EnhType { get; set; }
        [DataMember]
        public string EnoTypeCode { get; set; }
        [DataMember]
        public Lookup WasteTypeLookup { get; set; }
    }
}
