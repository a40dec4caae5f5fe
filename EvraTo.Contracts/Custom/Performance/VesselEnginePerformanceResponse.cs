using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Performance
{
    [DataContract]
    public class VesselEnginePerformanceResponse
    {
        [DataMember]
        public List<object> MonthlyPerformances { get; set; }
        [DataMember]
        public List<object> VesselTrials { get; set; }
    }
}
