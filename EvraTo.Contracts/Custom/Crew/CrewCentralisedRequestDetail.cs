/*
 * Data contract for one record keyed by CrqId. It bundles assignment, requester, rank, vessel,
 * status and date fields with nested memos and an optional summary. MemoDetails holds
 * SaveCrewMemoDetailsRequest objects and SummaryDetail holds a
 * CrewCentralisedRequestSummaryDetail, so both serialize inside this object. IsFetchSummaryDetail
 * is only a flag; nothing in this class fills SummaryDetail from it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewCentralisedRequestDetail
    {
        /// <summary>
        /// No DataMember sets Name or Order, so each member is serialized under its exact property
        /// name and written in alphabetical order; renaming a property changes the wire format.
        /// </summary>
        [DataMember]
        public List<SaveCrewMemoDetailsRequest> MemoDetails { get; set; }
        [DataMember]
        public string CrqId { get; set; }
        [DataMember]
        public string CrwId { get; set; }
        [DataMember]
        public CrewCentralisedRequestSummaryDetail SummaryDetail { get; set; }
        /// <summary>
        /// The assignee and the requester each travel as an id plus a display name, kept as
        /// independent strings with no check that they match.
        /// </summary>
        [DataMember]
        public string AssignedToUsrId { get; set; }
        [DataMember]
        public string AssignedToUsrName { get; set; }
        [DataMember]
        public string CplId { get; set; }
        [DataMember]
        public string CrqUrgentReasonId { get; set; }
        [DataMember]
        public string CsaId { get; set; }
        /// <summary>
        /// Unset nullable dates serialize as nil, so a receiver can tell a missing date from
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? DeliveryDate { get; set; }
        [DataMember]
        public string DocId { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        /// <summary>
        /// IsCancelled is a plain bool, so an omitted value reads as false; IsCrqUrgent below is
        /// nullable and can stay null.
        /// </summary>
        [DataMember]
        public bool IsCancelled { get; set; }
        [DataMember]
        public bool? IsCrqUrgent { get; set; }
        [DataMember]
        public bool IsFetchSummaryDetail { get; set; }
        [DataMember]
        public string RankDesc { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string RequestedByUsrId { get; set; }
        [DataMember]
        public string RequestedByUsrName { get; set; }
        [DataMember]
        public DateTime? RequestedOn { get; set; }
        [DataMember]
        public string RqrId { get; set; }
        /// <summary>
        /// SasId is the only numeric identifier here, a nullable int, while the other ids are
        /// strings.
        /// </summary>
        [DataMember]
        public int? SasId { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public DateTime? SignedOffDate { get; set; }
        [DataMember]
        public DateTime? SignedOnDate { get; set; }
        /// <summary>
        /// StatusId and StsId are two separate string members; setting one does not set the other.
        /// </summary>
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string StsId { get; set; }
        [DataMember]
        public string TypeId { get; set; }
        [DataMember]
        public string VesselFlag { get; set; }
        [DataMember]
        public string VesselFlagDesc { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
