using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselConsumption
{
    /// <summary>
    /// An error the route forecast reported, by its code (see <see cref="RouteForecastErrorCode"/>).
    /// </summary>
    [DataContract]
    public class RouteForecastErrorReport
    {
        [DataMember]
        public int ErrorCode { get; set; }
    }
}
