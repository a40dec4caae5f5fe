/*
 * Holds a report's weather figures. Temperatures, pressure, true wind, and bad weather hours and
 * distance are nullable decimals, WindSpeed is a nullable float, and current, pitch and roll,
 * swell, wave and wind direction are strings.
 */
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
        /// <summary>
        /// These members are plain strings, so this contract places no numeric range or format on
        /// them. WindDir is separate from the decimal SpaTrueWindDirection, and nothing here keeps
        /// the two in step.
        /// </summary>
        [DataMember]
        public string SpaCurrent { get; set; }
        [DataMember]
        public string SpaPitchRoll { get; set; }
        [DataMember]
        public string SwellDir { get; set; }
        [DataMember]
        public string SwellHeig { get; set; }
        [DataMember]
        public string SwellLen { get; set; }
        [DataMember]
        public string WaveDir { get; set; }
        [DataMember]
        public string WindDir { get; set; }
    }
}
