/*
 * Holds one approval memo for a crew member's service: the memo, crew, service and planning status
 * ids, notes, a cancelled flag, and who created it and when.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Crew
{
    [DataContract]
    public class CrewApprovalMemoDetail
    {
        [DataMember]
        public string AmeId { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string ServiceId { get; set; }
        [DataMember]
        public string PlanningStatusId { get; set; }
        [DataMember]
        public bool IsCancelled { get; set; }
        /// <summary>
        /// CreatedDate is not nullable and reads as DateTime.MinValue if never set.
        /// </summary>
        [DataMember]
        public DateTime CreatedDate { get; set; }
        [DataMember]
        public string CreatedByUsrName { get; set; }
    }
}
