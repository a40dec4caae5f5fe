/*
 * Carries one report row with its date and description, a position split into degrees, minutes and
 * text for the side of the equator and meridian, and the passage's totals together with speed,
 * consumption, swell and wind values. Every number and the date are nullable, so a missing reading
 * arrives as null rather than zero.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.PortWeather
{
    /// <summary>
    /// One noon report of a sea passage, as the position map plots it.
    /// </summary>
    [DataContract]
    public class SeaPassageReport
    {
        [DataMember]
        public string CharterId { get; set; }
        [DataMember]
        public string CargoType { get; set; }
        [DataMember]
        public DateTime? SeaPassageActivityDate { get; set; }
        [DataMember]
        public string SeaPassageActivityDescription { get; set; }
        /// <summary>
        /// Degrees and minutes combine as degrees plus minutes over 60, so 12 and 45 give 12.75.
        /// RelationToEquator and RelationToMeridian hold the side as text, not as a sign on these
        /// numbers.
        /// </summary>
        [DataMember]
        public double? LatitudeDegrees { get; set; }
        [DataMember]
        public double? LatitudeMinutes { get; set; }
        [DataMember]
        public string RelationToEquator { get; set; }
        [DataMember]
        public double? LongitudeDegrees { get; set; }
        [DataMember]
        public double? LongitudeMinutes { get; set; }
        [DataMember]
        public string RelationToMeridian { get; set; }
        [DataMember]
        public string BreakInPassage { get; set; }
        [DataMember]
        public double? TimeOnPassage { get; set; }
        [DataMember]
        public double? DistanceOnPassage { get; set; }
        [DataMember]
        public double? AverageSpeed { get; set; }
        [DataMember]
        public double? MainEngineConsumption { get; set; }
        [DataMember]
        public string SwellLength { get; set; }
        [DataMember]
        public string WindForce { get; set; }
    }
}
