/*
 * Completes one work planning job by PpwId, sending the completing crew, rank, role and user, the
 * vessel, completion date, remarks, source identifiers and any related jobs.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.Common.Model.Marine.WorkPlanning
{
    [DataContract]
    public class CompleteWorkPlanningJobRequest
    {
        [DataMember]
        public string PpwId { get; set; }
        [DataMember]
        public string CrwId { get; set; }
        [DataMember]
        public string CrwIdTp { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RoleId { get; set; }
        [DataMember]
        public string UserId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// CompletionDate is DateTime?, so a request may omit it and arrive with null.
        /// </summary>
        [DataMember]
        public DateTime? CompletionDate { get; set; }
        /// <summary>
        /// RelatedJobs takes its element type, COWRelatedJobsDetailResponse, from
        /// EvraTo.Contracts.Custom.PlannedMaintenance and stays null when not sent.
        /// </summary>
        [DataMember]
        public List<COWRelatedJobsDetailResponse> RelatedJobs { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public string SourceHistoryId { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string SourceTypeId { get; set; }
    }
}
