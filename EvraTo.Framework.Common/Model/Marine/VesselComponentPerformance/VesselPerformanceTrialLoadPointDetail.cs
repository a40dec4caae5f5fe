/*
 * Groups the readings taken at one load point of a trial as a data contract. It holds lists of
 * engine parameter, cylinder and sea condition rows, plus LoadPercentage, RunNo and LoadNumber as
 * nullable ints. The same-named LpdId appears on the cylinder and engine parameter rows, and VptId
 * appears on VesselPerformanceTrial, while an omitted list arrives as null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance
{
    [DataContract]
    public class VesselPerformanceTrialLoadPointDetail
    {
        [DataMember]
        public List<VesselPerformanceTrialEngineParameterDetail> VesselPerformanceTrialEngineParameterDetails { get; set; }
        [DataMember]
        public string LpdId { get; set; }
        [DataMember]
        public List<VesPerformanceTrialCylinder> VesPerformanceTrialCylinders { get; set; }
        [DataMember]
        public int? LoadPercentage { get; set; }
        [DataMember]
        public int? RunNo { get; set; }
        [DataMember]
        public int? LoadNumber { get; set; }
        [DataMember]
        public bool? Deleted { get; set; }
        [DataMember]
        public List<VesselPerformanceTrialSeaConditionDetail> VesselPerformanceTrialSeaConditionDetails { get; set; }
        [DataMember]
        public string VptId { get; set; }
    }
}
