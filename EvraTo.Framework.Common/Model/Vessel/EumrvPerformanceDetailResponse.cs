/*
 * Gathers four separate lists for an Eumrv performance view: emission breakdown details, emission
 * sources, voyage aggregated details, and consumption and emission pairs. The last member is
 * lowercase and serializes exactly as written. Any of the four lists may be null on its own.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV;

namespace EvraTo.Framework.Common.Model.Vessel
{
    [DataContract]
    public class EumrvPerformanceDetailResponse
    {
        [DataMember]
        public List<EumrvEmissionBreakdownDetail> EmissionBreakdownDetail { get; set; }
        [DataMember]
        public List<EmissionSources> EmissionSource { get; set; }
        [DataMember]
        public List<EumrvVoyageAggregatedDetail> VoyageAggregatedDetail { get; set; }
        [DataMember]
        public List<EumrvConsumptionEmissionDetail> consumptionEmissionDetail { get; set; }
    }
}
