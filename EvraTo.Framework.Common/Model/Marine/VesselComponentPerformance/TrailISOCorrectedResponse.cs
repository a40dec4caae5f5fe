/*
 * Groups corrected parameter rows into an overall list and a cylinder list. Both use
 * VesPerformanceISOCorrectedParameterResponse, whose CylinderNumber is nullable.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance
{
    [DataContract]
    public class TrailISOCorrectedResponse
    {
        [DataMember]
        public List<VesPerformanceISOCorrectedParameterResponse> CorrectedParameterResponses { get; set; }
        [DataMember]
        public List<VesPerformanceISOCorrectedParameterResponse> CylinderParameterResponses { get; set; }
    }
}
