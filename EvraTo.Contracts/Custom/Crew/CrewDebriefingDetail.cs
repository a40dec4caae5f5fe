/*
 * Data contract for one record keyed by CdbId. It carries crew, set, task and user ids, status,
 * comments, availability and contract-length fields. It also holds a nested
 * CrewAvailabilityNotificationMain from EvraTo.Contracts.DtoClasses, which serializes inside it.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.Contracts.DtoClasses;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewDebriefingDetail
    {
        [DataMember]
        public string CdbId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public string CrcId { get; set; }
        [DataMember]
        public string UserId { get; set; }
        [DataMember]
        public string TaskId { get; set; }
        [DataMember]
        public string CanId { get; set; }
        /// <summary>
        /// StatusId is a nullable int here, while CrewCentralisedRequestDetail uses a string
        /// StatusId.
        /// </summary>
        [DataMember]
        public int? StatusId { get; set; }
        [DataMember]
        public string Comments { get; set; }
        [DataMember]
        public string UserDisplayName { get; set; }
        [DataMember]
        public DateTime? CrcDate { get; set; }
        [DataMember]
        public DateTime? AvailableFrom { get; set; }
        [DataMember]
        public DateTime? PreferredOnBoardDate { get; set; }
        /// <summary>
        /// ContractLength carries only the number; its unit comes separately as the
        /// ContractLengthUnit string.
        /// </summary>
        [DataMember]
        public int? ContractLength { get; set; }
        [DataMember]
        public string ContractLengthUnit { get; set; }
        [DataMember]
        public CrewAvailabilityNotificationMain CrewAvailability { get; set; }
        /// <summary>
        /// Contact is sent as a ContactedById and a nullable ContactedOn date, with no name
        /// alongside.
        /// </summary>
        [DataMember]
        public string ContactedById { get; set; }
        [DataMember]
        public DateTime? ContactedOn { get; set; }
    }
}
