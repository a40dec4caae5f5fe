/*
 * Serializable data contract for one vessel performance trial. It records where and when the trial
 * ran, the drafts, the sea, air and oil readings, and the cargo, and holds nested lists of
 * load-point and engine details.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class VesselPerformanceTrialDetail
    {
        /// <summary>
        /// Neither list is initialised here. A new instance, or a deserialised one that was sent no
        /// entries, therefore holds null rather than an empty list.
        /// </summary>
        [DataMember]
        public List<VesselPerformanceLoadPointDetail> LoadPointDetail { get; set; }
        [DataMember]
        public List<VesselEngineDetail> EngineDetail { get; set; }
        /// <summary>
        /// The draft values are non-nullable decimals, so a missing draft arrives as 0. The
        /// nullable readings, such as the temperatures, can instead show a value that was never
        /// recorded.
        /// </summary>
        [DataMember]
        public decimal AfterShiftDraft { get; set; }
        [DataMember]
        public decimal? AirTemperature { get; set; }
        [DataMember]
        public string COGrade { get; set; }
        [DataMember]
        public decimal? COTemperature { get; set; }
        [DataMember]
        public decimal? COViscosity { get; set; }
        [DataMember]
        public string CargoDetail { get; set; }
        [DataMember]
        public decimal? Displacement { get; set; }
        [DataMember]
        public decimal? EngineRoomTemperature { get; set; }
        [DataMember]
        public string FOGrade { get; set; }
        [DataMember]
        public decimal? FOTemperature { get; set; }
        [DataMember]
        public decimal? FOViscosity { get; set; }
        [DataMember]
        public decimal ForwardDraft { get; set; }
        /// <summary>
        /// Position is split into whole degrees, whole minutes and a separate direction string.
        /// Nothing here limits the ranges or the direction text.
        /// </summary>
        [DataMember]
        public int LatitudeDegrees { get; set; }
        [DataMember]
        public string LatitudeDirection { get; set; }
        [DataMember]
        public int LatitudeMinutes { get; set; }
        [DataMember]
        public int LongitudeDegrees { get; set; }
        [DataMember]
        public string LongitudeDirection { get; set; }
        [DataMember]
        public int LongitudeMinutes { get; set; }
        [DataMember]
        public decimal MidShiftDraft { get; set; }
        [DataMember]
        public string Place { get; set; }
        [DataMember]
        public decimal? PropellerImmersion { get; set; }
        [DataMember]
        public decimal? SeaWaterDepth { get; set; }
        [DataMember]
        public decimal? SeaWaterSpecificGravity { get; set; }
        [DataMember]
        public decimal? SeaWaterTemperature { get; set; }
        /// <summary>
        /// TrialDate is non-nullable, so an unset date defaults to DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime TrialDate { get; set; }
        [DataMember]
        public string TrialType { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselPerformanceTrialId { get; set; }
    }
}
