/*
 * Previews one main engine trial: its id, date, type and place, plus one position given as
 * degrees, minutes and a direction string for each axis. Unlike the monthly preview, it has one
 * position and no times, and every part is nullable on its own.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance
{
    [DataContract]
    public class MainEngineTrialPreview
    {
        [DataMember]
        public string PerformanceTrialId { get; set; }
        [DataMember]
        public DateTime? TrialDate { get; set; }
        [DataMember]
        public string TrialType { get; set; }
        [DataMember]
        public string TrialPlace { get; set; }
        [DataMember]
        public int? LatitudeDegrees { get; set; }
        [DataMember]
        public int? LatitudeMinutes { get; set; }
        [DataMember]
        public string LatitudeDirection { get; set; }
        [DataMember]
        public int? LongitudeDegrees { get; set; }
        [DataMember]
        public int? LongitudeMinutes { get; set; }
        [DataMember]
        public string LongitudeDirection { get; set; }
    }
}
