/*
 * Records when a crew member is available: optional from and preferred on-board dates, an optional
 * contract length and unit, an estimate flag, and who last updated the record.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class CrewAvailabilityNotificationMain
    {
        [DataMember]
        public bool? CanIsEstimated { get; set; }
        [DataMember]
        public int? ContractLength { get; set; }
        [DataMember]
        public string ContractLengthUnit { get; set; }
        [DataMember]
        public string CrewAvailabilityNotificationId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? PreferredOnBoardDate { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        /// <summary>
        /// IsAvailable and UpdatedOn are plain bool and DateTime, so they read false and
        /// DateTime.MinValue when absent.
        /// </summary>
        [DataMember]
        public bool IsAvailable { get; set; }
        [DataMember]
        public DateTime UpdatedOn { get; set; }
    }
}
