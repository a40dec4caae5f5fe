using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Performance
{
    [DataContract]
    public class CompareVesPerformanceResponse
    {
        [DataMember]
        public List<object> VesselTrialData { get; set; }
        [DataMember]
        public List<object> VesselMonthlyPerformanceData { get; set; }
    }
}
