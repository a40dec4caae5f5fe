/*
 * Carries one vessel performance record: identity and date, draft and displacement, start and end
 * times and positions, speeds, slip and pitch, and weather references. It also holds four lists of
 * component readings whose types come from the VesselComponentPerformance model namespace. Each
 * position is split into whole degrees, whole minutes and a direction string. Almost every scalar
 * is nullable, and IsGenerator is the only plain bool. With DataContractSerializer, members that
 * have no Order are written in alphabetical order, so the order of declaration here does not set
 * the order on the wire.
 */
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class VesselPerformance
    {
        /// <summary>
        /// Deleted is nullable, so a record can carry no deleted state at all rather than false.
        /// </summary>
        [DataMember]
        public bool? Deleted { get; set; }
        [DataMember]
        public DateTime? PerformanceDate { get; set; }
        [DataMember]
        public string PerformanceId { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public decimal? AfterShiftDraft { get; set; }
        [DataMember]
        public string CargoDetailId { get; set; }
        [DataMember]
        public decimal? Displacement { get; set; }
        /// <summary>
        /// A coordinate is held as integer degrees, integer minutes and a separate direction
        /// string. For example, 51 degrees 30 minutes is held as EndLatitudeDegrees 51 and
        /// EndLatitudeMinutes 30. Because minutes are ints, seconds and fractional minutes cannot
        /// be held.
        /// </summary>
        [DataMember]
        public int? EndLatitudeDegrees { get; set; }
        [DataMember]
        public string EndLatitudeDirection { get; set; }
        [DataMember]
        public int? EndLatitudeMinutes { get; set; }
        [DataMember]
        public int? EndLongitudeDegrees { get; set; }
        [DataMember]
        public string EndLongitudeDirection { get; set; }
        [DataMember]
        public int? EndLongitudeMinutes { get; set; }
        [DataMember]
        public DateTime? EndTime { get; set; }
        [DataMember]
        public decimal? ForwardDraft { get; set; }
        [DataMember]
        public decimal? MidShiftDraft { get; set; }
        [DataMember]
        public decimal? PropellerPitch { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public int? ShipHeading { get; set; }
        [DataMember]
        public decimal? Slip { get; set; }
        [DataMember]
        public decimal? SpeedOverGround { get; set; }
        [DataMember]
        public decimal? SpeedOverWater { get; set; }
        [DataMember]
        public int? StartLatitudeDegrees { get; set; }
        [DataMember]
        public string StartLatitudeDirection { get; set; }
        [DataMember]
        public int? StartLatitudeMinutes { get; set; }
        [DataMember]
        public int? StartLongitudeDegrees { get; set; }
        [DataMember]
        public string StartLongitudeDirection { get; set; }
        [DataMember]
        public int? StartLongitudeMinutes { get; set; }
        [DataMember]
        public DateTime? StartTime { get; set; }
        /// <summary>
        /// Swell, wave, underwater current and wind force are given by string ids, while wind
        /// direction and wind speed further down hold decimal values directly.
        /// </summary>
        [DataMember]
        public string SwellDirectionId { get; set; }
        [DataMember]
        public string SwellHeightId { get; set; }
        [DataMember]
        public string SwellLengthId { get; set; }
        [DataMember]
        public decimal? TrueWindDirection { get; set; }
        [DataMember]
        public decimal? TrueWindSpeed { get; set; }
        [DataMember]
        public string UnderwaterCurrentId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string WaveId { get; set; }
        [DataMember]
        public decimal? WindDirection { get; set; }
        [DataMember]
        public string WindForceId { get; set; }
        [DataMember]
        public decimal? WindSpeed { get; set; }
        [DataMember]
        public string Comments { get; set; }
        /// <summary>
        /// IsGenerator is non-nullable, so a record that omits it deserializes as false.
        /// </summary>
        [DataMember]
        public bool IsGenerator { get; set; }
        /// <summary>
        /// The four reading lists are not initialized here, so each stays null until it is assigned
        /// or deserialized. Check for null before iterating.
        /// </summary>
        [DataMember]
        public List<VesPerformanceEngineReading> VesPerformanceEngineReadings { get; set; }
        [DataMember]
        public List<VesPerformanceAirCooler> VesPerformanceAirCoolers { get; set; }
        [DataMember]
        public List<VesPerformanceCylinder> VesPerformanceCylinders { get; set; }
        [DataMember]
        public List<VesPerformanceTurboCharger> VesPerformanceTurboChargers { get; set; }
    }
}
