/*
 * Request data contract for dashboard COW details, filtered by an identifier, a menu type, a
 * vessel id and lists of risk factor and status ids.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.Superintendent
{
    [DataContract]
    public class GetDashboardCOWDetailsRequest
    {
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string MenuType { get; set; }
        [DataMember]
        public List<string> RiskFactorIds { get; set; }
        [DataMember]
        public List<string> StatusIds { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
