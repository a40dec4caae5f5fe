/*
 * Holds one maintenance history entry, keyed by HrwId, for serialization.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HotelDefectManager
{
    [DataContract]
    public class HotelDefectWOMaintenanceHistoryDetail
    {
        [DataMember]
        public DateTime? CompletionDate { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public string LastUpdatedBy { get; set; }
        /// <summary>
        /// LastUpdatedDate is not nullable, unlike the other dates here, so if it is never set it
        /// serializes as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime LastUpdatedDate { get; set; }
        [DataMember]
        public string HrwId { get; set; }
    }
}
