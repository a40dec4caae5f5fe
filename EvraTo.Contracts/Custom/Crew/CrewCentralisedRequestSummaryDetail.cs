/*
 * Read-side data contract that flattens one CrqId record into display text. It carries names,
 * descriptions, status and checklist short and colour codes, queue, document, lineup and vessel
 * labels, plus counts and audit fields. CrewCentralisedRequestDetail carries it in its
 * SummaryDetail member.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewCentralisedRequestSummaryDetail
    {
        [DataMember]
        public string CrqId { get; set; }
        [DataMember]
        public string CrwId { get; set; }
        [DataMember]
        public string CrwPcn { get; set; }
        [DataMember]
        public string CrwFirstName { get; set; }
        [DataMember]
        public string CrwLastName { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public string CrqTypeDesc { get; set; }
        [DataMember]
        public string StatusDesc { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        /// <summary>
        /// StatusColorCode is a plain string; the class holds whatever the producer sends and
        /// applies no format check.
        /// </summary>
        [DataMember]
        public string StatusColorCode { get; set; }
        [DataMember]
        public string RequestedByUsrName { get; set; }
        [DataMember]
        public DateTime? RequestedOn { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public DateTime? DeliveryDate { get; set; }
        [DataMember]
        public string QueueName { get; set; }
        [DataMember]
        public string DocumentName { get; set; }
        [DataMember]
        public DateTime? SignedOn { get; set; }
        [DataMember]
        public DateTime? SignedOff { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VesselFlag { get; set; }
        [DataMember]
        public string VesselFlagDesc { get; set; }
        /// <summary>
        /// The checklist status uses the same three-part pattern as the request status:
        /// description, short code and colour code.
        /// </summary>
        [DataMember]
        public string ChecklistStatusDesc { get; set; }
        [DataMember]
        public string ChecklistStatusShortCode { get; set; }
        [DataMember]
        public string ChecklistStatusColorCode { get; set; }
        [DataMember]
        public string LineupName { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public string UpdatedByName { get; set; }
        [DataMember]
        public string RequirementDesc { get; set; }
        /// <summary>
        /// ElapsedDays and RemainingDays are strings, not numbers, so a caller must parse them
        /// before doing any arithmetic.
        /// </summary>
        [DataMember]
        public string ElapsedDays { get; set; }
        [DataMember]
        public string RemainingDays { get; set; }
        [DataMember]
        public string AssignedToName { get; set; }
        /// <summary>
        /// AttachmentCount and MemoCount are non-nullable ints, so an omitted value deserializes as
        /// 0.
        /// </summary>
        [DataMember]
        public int AttachmentCount { get; set; }
        [DataMember]
        public int MemoCount { get; set; }
        /// <summary>
        /// LastMemoDesc is separate from MemoCount; nothing here keeps them consistent, for example
        /// when MemoCount is 0.
        /// </summary>
        [DataMember]
        public string LastMemoDesc { get; set; }
        /// <summary>
        /// IsCrewLock reads false when not sent, while IsCrqUrgent can be null; the urgent reason
        /// is sent as both an id and a description.
        /// </summary>
        [DataMember]
        public bool IsCrewLock { get; set; }
        [DataMember]
        public bool? IsCrqUrgent { get; set; }
        [DataMember]
        public string CrqUrgentReasonId { get; set; }
        [DataMember]
        public string CrqUrgentReasonDesc { get; set; }
    }
}
