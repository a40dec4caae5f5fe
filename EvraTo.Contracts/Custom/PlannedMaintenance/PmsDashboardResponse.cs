/*
 * Serializable dashboard payload: a list of MaintenanceDashboardResponse rows plus one
 * PMSHeaderDetail of summary counters.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class PmsDashboardResponse
    {
        [DataMember]
        public List<MaintenanceDashboardResponse> PlannedMaintenanceVesselResponse { get; set; }
        [DataMember]
        public PMSHeaderDetail PlannedMaintenanceHeaderDetail { get; set; }
    }
}
