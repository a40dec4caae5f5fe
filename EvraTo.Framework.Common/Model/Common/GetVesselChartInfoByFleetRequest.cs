/*
 * Carries only the fleet id whose vessel chart information is requested.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Common
{
    [DataContract]
    public class GetVesselChartInfoByFleetRequest
    {
        [DataMember]
        public string FleetId { get; set; }
    }
}
