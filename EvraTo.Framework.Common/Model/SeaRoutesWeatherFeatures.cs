/*
 * One point on a sea route with its weather: coordinates, a SeaRoutesWeather forecast, severity
 * colours for overall weather, current, wave and wind, and vessel track direction and distance.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model
{
    [DataContract]
    public class SeaRoutesWeatherFeatures
    {
        /// <summary>
        /// DataMember sets no Name, so these lower-case property names are the serialized names;
        /// renaming one changes the payload.
        /// </summary>
        [DataMember]
        public double latitude { get; set; }
        [DataMember]
        public double longitude { get; set; }
        [DataMember]
        public SeaRoutesWeather weather { get; set; }
        [DataMember]
        public string WeatherSeverityColour { get; set; }
        [DataMember]
        public string CurrentSeverityColour { get; set; }
        [DataMember]
        public string WaveSeverityColour { get; set; }
        [DataMember]
        public string WindSeverityColour { get; set; }
        [DataMember]
        public string VesselTrackDirection { get; set; }
        [DataMember]
        public string VesselTrackDistance { get; set; }
    }
}
