/*
 * Carries one engine parameter reading as a data contract: a lookup id, a nullable decimal value,
 * a count and a Deleted flag. It is used both inside a load point and in the trial's extra list,
 * and the LpdId and PtrId strings appear on those parents.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance
{
    [DataContract]
    public class VesselPerformanceTrialEngineParameterDetail
    {
        [DataMember]
        public string TalIdEngineParameter { get; set; }
        [DataMember]
        public decimal? ParameterValue { get; set; }
        [DataMember]
        public string EpdId { get; set; }
        [DataMember]
        public int? ParameterCount { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public bool? Deleted { get; set; }
        [DataMember]
        public string LpdId { get; set; }
    }
}
