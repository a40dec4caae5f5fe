/*
 * Request for the lube oil consumption dashboard: Identifier, MenuType, VesselId and
 * ShowRatingIds, the last held as one string rather than a list.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Sentinel
{
    [DataContract]
    public class LubeOilConsumptionDashboardRequest
    {
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string MenuType { get; set; }
        [DataMember]
        public string ShowRatingIds { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
