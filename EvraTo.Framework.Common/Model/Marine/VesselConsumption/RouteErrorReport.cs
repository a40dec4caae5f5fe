using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselConsumption
{
    /// <summary>
    /// An error the route forecast reports for a vessel; ErrorCode takes the values of
    /// RouteForecastErrorCode.
    /// </summary>
    [DataContract]
    public class RouteErrorReport
    {
        [DataMember]
        public int ErrorCode { get; set; }
    }
}
