/*
 * Pairs a region identifier and name with one decimal latitude and one decimal longitude, both
 * nullable, rather than the degree-and-minute split of the sibling coordinate classes.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA
{
    [DataContract]
    public class RENTEVIARegionCoordinatesDetail
    {
        [DataMember]
        public string ErcId { get; set; }
        [DataMember]
        public string RegionName { get; set; }
        [DataMember]
        public decimal? LatitudeCoordinate { get; set; }
        [DataMember]
        public decimal? LongitudeCoordinate { get; set; }
    }
}
