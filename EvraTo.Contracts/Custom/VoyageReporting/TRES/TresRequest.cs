/*
 * Carries request parameters for serialization: an optional StartDate and EndDate window and
 * VesselReferenceId, VesselId and ActivityId strings, laid out like StormGeoRequest with
 * VesselReferenceId where that type has ImoNumber.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting.TRES
{
    [DataContract]
    public class TresRequest
    {
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public string VesselReferenceId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string ActivityId { get; set; }
    }
}
