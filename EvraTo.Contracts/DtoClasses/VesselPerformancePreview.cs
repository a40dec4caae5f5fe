/*
 * Repeats a subset of the VesselPerformance members under the same names and types: id, date,
 * speed over ground, and start and end times and positions. Because the names match, the
 * serialized member names match as well.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class VesselPerformancePreview
    {
        [DataMember]
        public DateTime? PerformanceDate { get; set; }
        [DataMember]
        public decimal? SpeedOverGround { get; set; }
        /// <summary>
        /// Positions keep the same split form as in the full record: whole degrees, whole minutes
        /// and, further down, a direction string for each coordinate.
        /// </summary>
        [DataMember]
        public int? StartLatitudeDegrees { get; set; }
        [DataMember]
        public int? StartLatitudeMinutes { get; set; }
        [DataMember]
        public int? StartLongitudeDegrees { get; set; }
        [DataMember]
        public int? StartLongitudeMinutes { get; set; }
        [DataMember]
        public DateTime? StartTime { get; set; }
        [DataMember]
        public int? EndLatitudeDegrees { get; set; }
        [DataMember]
        public int? EndLatitudeMinutes { get; set; }
        [DataMember]
        public int? EndLongitudeDegrees { get; set; }
        [DataMember]
        public int? EndLongitudeMinutes { get; set; }
        [DataMember]
        public DateTime? EndTime { get; set; }
        /// <summary>
        /// PerformanceId is the only identifier here; unlike the full record, this class has no
        /// VesselId.
        /// </summary>
        [DataMember]
        public string PerformanceId { get; set; }
        [DataMember]
        public string StartLatitudeDirection { get; set; }
        [DataMember]
        public string StartLongitudeDirection { get; set; }
        [DataMember]
        public string EndLatitudeDirection { get; set; }
        [DataMember]
        public string EndLongitudeDirection { get; set; }
    }
}
