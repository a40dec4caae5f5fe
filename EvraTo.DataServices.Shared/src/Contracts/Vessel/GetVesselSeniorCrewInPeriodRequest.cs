/*
 * Asks for a vessel's senior crew between FromDate and ToDate. Both dates are non-nullable, and
 * nothing here checks their order.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class GetVesselSeniorCrewInPeriodRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public DateTime FromDate { get; set; }
        [DataMember]
        public DateTime ToDate { get; set; }
    }
}
