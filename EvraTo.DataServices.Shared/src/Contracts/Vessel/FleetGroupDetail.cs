/*
 * Data contract linking a fleet to a vessel management entry over a from/to date range; both dates
 * are nullable, so either end may be absent.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class FleetGroupDetail
    {
        [DataMember]
        public string FleetId { get; set; }
        [DataMember]
        public string FleetDescription { get; set; }
        [DataMember]
        public string VesselManagementId { get; set; }
        [DataMember]
        public string FleetVesselId { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
    }
}
