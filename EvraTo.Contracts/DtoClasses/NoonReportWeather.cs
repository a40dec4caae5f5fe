using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class NoonReportWeather
    {
        [DataMember]
        public decimal? SpaAirTemp { get; set; }
        [DataMember]
        public decimal? SpaBadWeatherDist { get; set; }
        [DataMember]
        public decimal? SpaBadWeatherHrs { get; set; }
        [DataMember]
        public decimal? SpaBarPressure { get; set; }
        [DataMember]
        public decimal? SpaSeaTemp { get; set; }
        [DataMember]
        public decimal? SpaTrueWindDirection { get; set; }
        [DataMember]
        public decimal? SpaTrueWindSpeed { get; set; }
        [DataMember]
        public float? WindSpeed { get; set; }
    }
}
