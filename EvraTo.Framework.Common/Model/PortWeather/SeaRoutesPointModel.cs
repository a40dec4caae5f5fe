/*
 * Wraps a list of RoutePoint values. The initializer gives new instances an empty list, but data
 * contract deserialization skips initializers, so a received copy can still hold null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.PortWeather
{
    [DataContract]
    public class SeaRoutesPointModel
    {
        [DataMember]
        public List<RoutePoint> RoutePoints { get; set; } = new List<RoutePoint>();
    }
}
