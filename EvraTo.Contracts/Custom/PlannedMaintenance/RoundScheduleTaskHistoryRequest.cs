/*
 * Asks for the history of one job on one vessel between FromDate and ToDate. Both dates are
 * nullable, so either can be sent as null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class RoundScheduleTaskHistoryRequest
    {
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
