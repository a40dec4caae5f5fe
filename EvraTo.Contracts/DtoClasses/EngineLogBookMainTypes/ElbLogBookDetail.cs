/*
 * Carries one parameter value for EngineLogBookMain.ElbLogBookDetails, keyed by LogBookDetailId,
 * VesselParameterId and PlkId, with a nullable decimal reading.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.EngineLogBookMainTypes
{
    [DataContract]
    public class ElbLogBookDetail
    {
        [DataMember]
        public string LogBookDetailId { get; set; }
        [DataMember]
        public decimal? ParameterValue { get; set; }
        [DataMember]
        public string VesselParameterId { get; set; }
        [DataMember]
        public string PlkId { get; set; }
    }
}
