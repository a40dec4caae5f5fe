using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model
{
    /// <summary>
    /// The weather forecast at a point of a sea route, as the route tooltips show it.
    /// </summary>
    [DataContract]
    public class SeaRoutesWeather
    {
        [DataMember]
        public string RequestedLatLong { get; set; }
        [DataMember]
        public string TimeOfWeather { get; set; }
        [DataMember]
        public string Current { get; set; }
        [DataMember]
        public string Wind { get; set; }
        [DataMember]
        public string Wave { get; set; }
        [DataMember]
        public string Temperature { get; set; }
    }
}
