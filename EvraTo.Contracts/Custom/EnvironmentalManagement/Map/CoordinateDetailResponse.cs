/*
 * Describes one map coordinate result: position, distance and its unit, region, country, state and
 * city, the same position in degree-and-minute form with directions, and the vessel's angle.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement.Map
{
    [DataContract]
    public class CoordinateDetailResponse
    {
        /// <summary>
        /// Latitude and Longitude are doubles that default to 0, while the degree and minute fields
        /// below are nullable decimals; nothing here keeps the two forms in step.
        /// </summary>
        [DataMember]
        public double Latitude { get; set; }
        [DataMember]
        public double Longitude { get; set; }
        [DataMember]
        public double Distance { get; set; }
        [DataMember]
        public string DistanceUnit { get; set; }
        [DataMember]
        public string RegionName { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public decimal? LatitudeDeg { get; set; }
        [DataMember]
        public decimal? LatitudeMin { get; set; }
        [DataMember]
        public string LatitudeDirection { get; set; }
        [DataMember]
        public decimal? LongitudeDeg { get; set; }
        [DataMember]
        public decimal? LongitudeMin { get; set; }
        [DataMember]
        public string LongitudeDirection { get; set; }
        [DataMember]
        public double AngleOfVessel { get; set; }
        [DataMember]
        public string State { get; set; }
        [DataMember]
        public string City { get; set; }
    }
}
