/*
 * Pairs a VesselId and VgtId with a project-cargo flag and a
 * VesselCargoDeckCapacityHatchAndManofold record from DtoClasses.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Vessel
{
    [DataContract]
    public class VesselCargoDetail
    {
        [DataMember]
        public EvraTo.Contracts.DtoClasses.VesselCargoDeckCapacityHatchAndManofold VesselCargoDeckCapacityHatchAndManofold { get; set; }
        [DataMember]
        public string VgtId { get; set; }
        /// <summary>
        /// This is bool?, so null stays distinct from false.
        /// </summary>
        [DataMember]
        public bool? IsProjectCargoRequired { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
