/*
 * Serializable header row for one request: its id, number, status, requesting user, date, run and
 * solve types, plus six summary counts. Its nine identity members match OptimiserRunDetail by name
 * and type, and the counts are what this type adds.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class OptimiserRequestHeaderDetail
    {
        [DataMember]
        public int BerthSummaryCount { get; set; }
        [DataMember]
        public int CrewSummaryCount { get; set; }
        [DataMember]
        public int RecruitmentSummaryCount { get; set; }
        [DataMember]
        public int RelieverSummaryCount { get; set; }
        /// <summary>
        /// Non-nullable, so an omitted date reads as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime RequestDate { get; set; }
        [DataMember]
        public string RequestId { get; set; }
        [DataMember]
        public string RequestNumber { get; set; }
        [DataMember]
        public string RequestStatusDescription { get; set; }
        [DataMember]
        public string RequestStatusId { get; set; }
        /// <summary>
        /// RunType and SolveType are plain ints with no enum, so any integer passes through.
        /// </summary>
        [DataMember]
        public int RunType { get; set; }
        [DataMember]
        public int SlotSummaryCount { get; set; }
        [DataMember]
        public int SolveType { get; set; }
        [DataMember]
        public string UserDisplayName { get; set; }
        [DataMember]
        public string UserId { get; set; }
        [DataMember]
        public int VesselSummaryCount { get; set; }
    }
}
