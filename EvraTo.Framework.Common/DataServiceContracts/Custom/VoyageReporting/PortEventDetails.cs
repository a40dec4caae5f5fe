/*
 * Carries the details of one port event as a data contract: its time span, drafts, weather and sea
 * readings, engine power, crew and passenger counts, and off-hire and delay data. All members are
 * serialized under their property names. Almost all value fields are nullable, so a missing
 * reading stays null instead of turning into zero. No value here is computed from another; callers
 * fill and read every field.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.VoyageReporting
{
    [DataContract]
    public class PortEventDetails
    {
        [DataMember]
        public decimal? AftDraft { get; set; }
        [DataMember]
        public decimal? AirTemp { get; set; }
        [DataMember]
        public decimal? AtmosphericPressure { get; set; }
        [DataMember]
        public decimal? BadWeatherDistance { get; set; }
        [DataMember]
        public decimal? BadWeatherHours { get; set; }
        [DataMember]
        public decimal? DelayDuration { get; set; }
        [DataMember]
        public decimal? DieselGeneratorPower { get; set; }
        [DataMember]
        public decimal? DistanceDrifted { get; set; }
        /// <summary>
        /// DurationInNumeric and Speed are float while most measures are decimal, so mixing them in
        /// arithmetic needs an explicit conversion.
        /// </summary>
        [DataMember]
        public float? DurationInNumeric { get; set; }
        [DataMember]
        public decimal? ForwardDraft { get; set; }
        /// <summary>
        /// FromDate is the only non-nullable date here, so an unset start becomes DateTime.MinValue
        /// rather than null, while ToDate may stay null.
        /// </summary>
        [DataMember]
        public DateTime FromDate { get; set; }
        [DataMember]
        public bool? IsDataCorrected { get; set; }
        [DataMember]
        public bool? IsDrifted { get; set; }
        [DataMember]
        public bool? IsInBound { get; set; }
        /// <summary>
        /// IsLopIssued is a nullable byte, not a bool, so it is read as a number.
        /// </summary>
        [DataMember]
        public byte? IsLopIssued { get; set; }
        [DataMember]
        public DateTime? LastRobEventDate { get; set; }
        /// <summary>
        /// MeanDraft is a stored value of its own and is not worked out from ForwardDraft, MidDraft
        /// and AftDraft.
        /// </summary>
        [DataMember]
        public decimal? MeanDraft { get; set; }
        [DataMember]
        public decimal? MidDraft { get; set; }
        /// <summary>
        /// Counts are nullable ints, so an unreported count can stay null, apart from a real 0.
        /// </summary>
        [DataMember]
        public int? NoOfSupernumeraries { get; set; }
        [DataMember]
        public int? NonReeferCount { get; set; }
        [DataMember]
        public decimal? PsfApprovedHrs { get; set; }
        [DataMember]
        public bool? PsfIsInCompleteEvent { get; set; }
        [DataMember]
        public int? ReeferCount { get; set; }
        [DataMember]
        public decimal? SeaTemp { get; set; }
        [DataMember]
        public decimal? ShaftGeneratorPower { get; set; }
        [DataMember]
        public int? ShipTime { get; set; }
        [DataMember]
        public float? Speed { get; set; }
        [DataMember]
        public decimal? SpeedOverGround { get; set; }
        [DataMember]
        public decimal? TimeAnchored { get; set; }
        [DataMember]
        public decimal? TimeDrifted { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public int? TotalCrewCount { get; set; }
        [DataMember]
        public decimal? TotalDistance { get; set; }
        [DataMember]
        public int? TotalPassengerCount { get; set; }
        /// <summary>
        /// TrueWindDirection and TrueWindSpeed are numbers, while WindDirection and WindForce
        /// further down are free strings; the two pairs are separate fields.
        /// </summary>
        [DataMember]
        public decimal? TrueWindDirection { get; set; }
        [DataMember]
        public decimal? TrueWindSpeed { get; set; }
        [DataMember]
        public decimal? TurbogeneratorPower { get; set; }
        [DataMember]
        public decimal? WaterDensity { get; set; }
        [DataMember]
        public string PpfId { get; set; }
        [DataMember]
        public string PsfId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string EquipmentName { get; set; }
        [DataMember]
        public string PlkIdOffHireType { get; set; }
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public string WindDirection { get; set; }
        [DataMember]
        public string WindForce { get; set; }
        [DataMember]
        public string SwellDirection { get; set; }
        [DataMember]
        public string SwellHeight { get; set; }
        [DataMember]
        public string SwellLength { get; set; }
        [DataMember]
        public string Waves { get; set; }
        [DataMember]
        public string CurrentWaveDirection { get; set; }
        [DataMember]
        public string PlkIdDelayReason { get; set; }
        [DataMember]
        public string DelayComment { get; set; }
        [DataMember]
        public string ReasonForRobMismatch { get; set; }
        /// <summary>
        /// IsOffHire and PlkIdOffHireType are independent members; nothing here keeps them
        /// consistent.
        /// </summary>
        [DataMember]
        public bool? IsOffHire { get; set; }
    }
}
