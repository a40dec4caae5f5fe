/*
 * Pairs the corrected parameter rows of a monthly performance with its VesPerformanceCylinder
 * entries; either list may be null or empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance
{
    [DataContract]
    public class MonthlyPerformanceISOCorrectedResponse
    {
        [DataMember]
        public List<VesPerformanceISOCorrectedParameterResponse> CorrectedParameterResponses { get; set; }
        [DataMember]
        public List<VesPerformanceCylinder> PerformanceCylinders { get; set; }
    }
}
