using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselConsumption
{
    /// <summary>
    /// The vessel's properties as the route forecast reports them, with the error the forecast
    /// found for the vessel, if any.
    /// </summary>
    [DataContract]
    public class RouteVesselProperties
    {
        [DataMember]
        public RouteErrorReport ErrorReport { get; set; }
    }
}
