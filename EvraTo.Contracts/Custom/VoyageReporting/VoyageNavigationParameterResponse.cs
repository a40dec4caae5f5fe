/*
 * Shares the PosId and VesselId member names with VoyageNavigationParameterRequest, and adds the
 * vessel name, an optional start and end date, and a PlaId.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class VoyageNavigationParameterResponse
    {
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public string PlaId { get; set; }
    }
}
