/*
 * Returns comparison data as two separate lists of the shared TrialGraphDetail type, one for the
 * trial and one for the monthly performance records.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Performance
{
    [DataContract]
    public class CompareVesPerformanceResponse
    {
        [DataMember]
        public List<EvraTo.DataServices.Shared.Contracts.Vessel.TrialGraphDetail> VesselTrialData { get; set; }
        [DataMember]
        public List<EvraTo.DataServices.Shared.Contracts.Vessel.TrialGraphDetail> VesselMonthlyPerformanceData { get; set; }
    }
}
