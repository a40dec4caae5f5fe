/*
 * Summary counts and dates for port alerts, split between office and vessel acknowledgement.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PortPlanning
{
    [DataContract]
    public class PortAlertHeaderDetails
    {
        /// <summary>
        /// Counts are plain ints, so zero means both none and not filled, and nothing here checks
        /// that pending plus acknowledged equals TotalAlertCount.
        /// </summary>
        [DataMember]
        public int TotalAlertCount { get; set; }
        [DataMember]
        public int PendingAcknowledgedOfficeCount { get; set; }
        [DataMember]
        public int PendingAcknowledgedVesselCount { get; set; }
        [DataMember]
        public int AcknowledgedOfficeCount { get; set; }
        [DataMember]
        public int AcknowledgedVesselCount { get; set; }
        [DataMember]
        public DateTime? LastAcknowledgedDateVessel { get; set; }
        [DataMember]
        public DateTime? LastAcknowledgedDateOffice { get; set; }
        [DataMember]
        public DateTime? LastETA { get; set; }
    }
}
