using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.InspectionManager
{
    /// <summary>
    /// The inspection manager's dashboard: the header statistics and the dashboard rows.
    /// </summary>
    [DataContract]
    public class InspectionManagerDashboardDetail
    {
        [DataMember]
        public InspectionDashboardHeaderStatisticDetail HeaderStatisticDetail { get; set; }

        [DataMember]
        public List<InspectionManagerDashboardResponse> InspectionDashboardList { get; set; }
    }
}
