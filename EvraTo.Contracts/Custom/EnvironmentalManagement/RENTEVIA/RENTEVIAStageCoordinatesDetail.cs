/*
 * Shows stage coordinates by name: stage and equipment names, a nullable date range, and degrees,
 * minutes and an indicator string for each axis.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA
{
    [DataContract]
    public class RENTEVIAStageCoordinatesDetail
    {
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public decimal? LatitudeDegree { get; set; }
        /// <summary>
        /// Plural here but singular in the latitude/longitude detail class, so the two serialize
        /// under different names and do not map onto each other.
        /// </summary>
        [DataMember]
        public decimal? LatitudeMinutes { get; set; }
        [DataMember]
        public decimal? LongitudeDegree { get; set; }
        [DataMember]
        public decimal? LongitudeMinutes { get; set; }
        [DataMember]
        public string StageName { get; set; }
        [DataMember]
        public string EquipmentName { get; set; }
        [DataMember]
        public string LatitudeIndicator { get; set; }
        [DataMember]
        public string LongitudeIndicator { get; set; }
    }
}
