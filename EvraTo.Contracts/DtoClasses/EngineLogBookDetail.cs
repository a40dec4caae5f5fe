/*
 * Carries one engine logbook parameter reading as a data contract: the detail and logbook ids, the
 * VesselParameterId, an optional decimal value and a RemarksId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class EngineLogBookDetail
    {
        [DataMember]
        public string LogBookDetailId { get; set; }
        [DataMember]
        public string LogBookId { get; set; }
        [DataMember]
        public string VesselParameterId { get; set; }
        [DataMember]
        public decimal? ParameterValue { get; set; }
        [DataMember]
        public string RemarksId { get; set; }
    }
}
