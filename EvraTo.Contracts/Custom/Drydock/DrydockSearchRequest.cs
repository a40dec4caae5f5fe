/*
 * Carries a date range, a menu type, a fleet id and a vessel id for one search. StartDate and
 * EndDate are non-nullable and are DateTime.MinValue when not set.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Drydock
{
    [DataContract]
    public class DrydockSearchRequest
    {
        [DataMember]
        public DateTime StartDate { get; set; }
        [DataMember]
        public DateTime EndDate { get; set; }
        [DataMember]
        public string MenuType { get; set; }
        [DataMember]
        public string FleetId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
