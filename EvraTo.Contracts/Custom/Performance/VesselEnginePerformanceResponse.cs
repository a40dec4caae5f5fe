/*
 * Returns two lists for an engine, monthly performance entries and trial entries, each of which
 * stays null if the sender omits it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Vessel;

namespace EvraTo.Contracts.Custom.Performance
{
    [DataContract]
    public class VesselEnginePerformanceResponse
    {
        [DataMember]
        public List<VesselMonthlyPerformanceDate> MonthlyPerformances { get; set; }
        [DataMember]
        public List<VesselPerformanceTrialDate> VesselTrials { get; set; }
    }
}
