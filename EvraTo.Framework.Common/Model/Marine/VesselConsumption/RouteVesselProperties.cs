using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselConsumption
{
    /// <summary>
    /// The route forecast's properties of a vessel, with the error the forecast reported for it.
    /// </summary>
    [DataContract]
    public class RouteVesselProperties
    {
        [DataMember]
        public RouteForecastErrorReport ErrorReport { get; set; }
    }
}
