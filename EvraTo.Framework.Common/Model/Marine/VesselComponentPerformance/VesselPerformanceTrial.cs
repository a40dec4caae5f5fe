/*
 * Describes one vessel performance trial as a data contract: the conditions it ran under (drafts,
 * temperatures, fuel and oil properties, sea water and position) plus the load points measured
 * during it. The tree runs from the trial to its VesselPerformanceTrialLoadPointDetail entries,
 * and each entry holds its own cylinder, engine parameter and sea condition rows. A second list of
 * engine parameter rows hangs directly off the trial.
 */
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance
{
    [DataContract]
    public class VesselPerformanceTrial
    {
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public decimal? AfterShiftDraft { get; set; }
        [DataMember]
        public decimal? AirTemperature { get; set; }
        [DataMember]
        public decimal? CoTemperature { get; set; }
        [DataMember]
        public decimal? CoViscosity { get; set; }
        /// <summary>
        /// This flag is nullable, so null, false and true are three distinct values on the wire.
        /// </summary>
        [DataMember]
        public bool? Deleted { get; set; }
        [DataMember]
        public decimal? Displacement { get; set; }
        [DataMember]
        public decimal? EngineRoomTemperature { get; set; }
        [DataMember]
        public decimal? ForwardDraft { get; set; }
        [DataMember]
        public decimal? FoTemperature { get; set; }
        [DataMember]
        public decimal? FoViscosity { get; set; }
        /// <summary>
        /// Position is split into whole-degree and whole-minute ints, and the direction is kept in
        /// the separate LatitudeDirection and LongitudeDirection strings. No fractional part
        /// exists, so anything finer than a minute is not carried.
        /// </summary>
        [DataMember]
        public int? LatitudeDegrees { get; set; }
        [DataMember]
        public int? LatitudeMinutes { get; set; }
        [DataMember]
        public int? LongitudeDegrees { get; set; }
        [DataMember]
        public int? LongitudeMinutes { get; set; }
        [DataMember]
        public decimal? MidShiftDraft { get; set; }
        [DataMember]
        public decimal? PropellerImmersion { get; set; }
        [DataMember]
        public decimal? SeaWaterDepth { get; set; }
        [DataMember]
        public decimal? SeaWaterSpecificGravity { get; set; }
        [DataMember]
        public decimal? SeaWaterTemp { get; set; }
        [DataMember]
        public DateTime? TrailDate { get; set; }
        [DataMember]
        public string GrdIdCoGrade { get; set; }
        [DataMember]
        public string GrdIdFoGrade { get; set; }
        [DataMember]
        public string LatitudeDirection { get; set; }
        [DataMember]
        public string LongitudeDirection { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string Place { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string TalIdCargoDetail { get; set; }
        [DataMember]
        public string TalIdTrialType { get; set; }
        [DataMember]
        public string VptId { get; set; }
        [DataMember]
        public string Comments { get; set; }
        [DataMember]
        public int? COBrandId { get; set; }
        [DataMember]
        public string FOFuelId { get; set; }
        /// <summary>
        /// This list is null after deserialization when the sender omits it, because the data
        /// contract serializer runs no constructor. Check it for null before iterating.
        /// </summary>
        [DataMember]
        public List<VesselPerformanceTrialLoadPointDetail> VesselPerformanceTrialLoadPointDetails { get; set; }
        /// <summary>
        /// Uses the same row type as the per-load-point parameter lists in
        /// VesselPerformanceTrialLoadPointDetail.
        /// </summary>
        [DataMember]
        public List<VesselPerformanceTrialEngineParameterDetail> VesselPerformanceTrialEngineParameterExtraDetails { get; set; }
    }
}
