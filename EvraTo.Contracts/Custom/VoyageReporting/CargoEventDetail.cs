/*
 * Identifies cargo events for a position list entry on a vessel, with optional bounds in FromDate
 * and ToDate; either date may be null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class CargoEventDetail
    {
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string PositionListId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
