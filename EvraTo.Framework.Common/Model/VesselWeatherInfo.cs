using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model
{
    /// <summary>
    /// The forecast weather at a position: air pressure, wind components (m/s) and the primary wave.
    /// </summary>
    [DataContract]
    public class VesselWeatherInfo
    {
        [DataMember]
        public double Pressure { get; set; }
        [DataMember]
        public double UWindSpeed { get; set; }
        [DataMember]
        public double VWindSpeed { get; set; }
        [DataMember]
        public double PrimaryWavedirection { get; set; }
        [DataMember]
        public double WindWaveHeight { get; set; }
        [DataMember]
        public DateTime LastForecast { get; set; }
    }
}
