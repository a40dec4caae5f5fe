/*
 * Acknowledgement state of port alerts for one position, with last acknowledgement and validity
 * dates held separately for office and vessel.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PortPlanning
{
    [DataContract]
    public class PortAlertPositionAcknowledgementDetail
    {
        [DataMember]
        public DateTime? OfficeLastAknowledgementDate { get; set; }
        [DataMember]
        public DateTime? OfficeValidityDate { get; set; }
        [DataMember]
        public DateTime? VesselLastAknowledgementDate { get; set; }
        [DataMember]
        public DateTime? VesselValidityDate { get; set; }
        /// <summary>
        /// ValidDays and the three counts are non-nullable ints that read as 0 when unset, while
        /// the dates stay null instead.
        /// </summary>
        [DataMember]
        public int ValidDays { get; set; }
        [DataMember]
        public int AcknowledgedCount { get; set; }
        [DataMember]
        public int PendingAcknowledgementCount { get; set; }
        [DataMember]
        public int TotalAlerts { get; set; }
    }
}
