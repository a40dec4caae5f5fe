/*
 * Serializable payload for the HazOcc dashboard widget: the dashboard rows and header from the
 * Marine HazOcc models, plus the accident classification lookups. The fully qualified type names
 * select those classes from the Marine.HazOcc namespace.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.Model.Widget
{
    [DataContract]
    public class HazOccDashboardDetail
    {
        [DataMember]
        public List<EvraTo.Framework.Common.Model.Marine.HazOcc.HazoccDashboardResponse> HazOccDashboardList { get; set; }
        [DataMember]
        public EvraTo.Framework.Common.Model.Marine.HazOcc.HazOccDashboardHeaderDetail HeaderDetail { get; set; }
        [DataMember]
        public List<MarineLookup> AccidentClassifications { get; set; }
    }
}
