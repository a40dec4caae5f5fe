/*
 * Pairs two records in one contract, one prefixed Sync and one prefixed Unsync. Each record has
 * ids, names, rank, department, PCN number, sign on and due relief dates, and an email address.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.CrewOnBoard
{
    [DataContract]
    public class CombineCrewDetailResponse
    {
        [DataMember]
        public string SyncCrewId { get; set; }
        [DataMember]
        public string SyncWrkId { get; set; }
        [DataMember]
        public string SyncCrewFirstName { get; set; }
        /// <summary>
        /// A DataMember with no Name uses the property name on the wire, so these names, spelled
        /// MiddelName, must stay as written for existing clients.
        /// </summary>
        [DataMember]
        public string SyncCrewMiddelName { get; set; }
        [DataMember]
        public string SyncCrewLastName { get; set; }
        [DataMember]
        public string SyncRankDescription { get; set; }
        [DataMember]
        public string SyncDepartmentShortCode { get; set; }
        [DataMember]
        public string SyncPcnNumber { get; set; }
        [DataMember]
        public DateTime? SyncSignOnDate { get; set; }
        [DataMember]
        public DateTime? SyncDueReliefDate { get; set; }
        [DataMember]
        public string UnsyncCrewId { get; set; }
        [DataMember]
        public string UnsyncWrkId { get; set; }
        [DataMember]
        public string UnsyncCrewFirstName { get; set; }
        [DataMember]
        public string UnsyncCrewMiddelName { get; set; }
        [DataMember]
        public string UnsyncCrewLastName { get; set; }
        [DataMember]
        public string UnsyncRankDescription { get; set; }
        [DataMember]
        public string UnsyncDepartmentShortCode { get; set; }
        [DataMember]
        public string UnsyncPcnNumber { get; set; }
        [DataMember]
        public DateTime? UnsyncSignOnDate { get; set; }
        [DataMember]
        public DateTime? UnsyncDueReliefDate { get; set; }
        /// <summary>
        /// Only the Sync side has RankId, SetId and SvlId; the Unsync side has none of those.
        /// </summary>
        [DataMember]
        public string SyncRankId { get; set; }
        [DataMember]
        public string SyncEmailAddress { get; set; }
        [DataMember]
        public string UnsyncEmailAddress { get; set; }
        [DataMember]
        public string SyncSetId { get; set; }
        [DataMember]
        public string SyncSvlId { get; set; }
        /// <summary>
        /// IsUnsyncEmailUseForLogin defaults to false when not set.
        /// </summary>
        [DataMember]
        public bool IsUnsyncEmailUseForLogin { get; set; }
    }
}
