/*
 * Serializable filter for a crew list query: an optional date window, optional vessel, department,
 * rank category and rank group ids, and boolean switches for views and what to include.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Crew
{
    [DataContract]
    public class CrewListRequest
    {
        /// <summary>
        /// Both bounds are nullable and nothing here checks that FromDate precedes ToDate, so an
        /// open or reversed range reaches the server as sent.
        /// </summary>
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public bool IsHistorical { get; set; }
        [DataMember]
        public bool IsOnShore { get; set; }
        [DataMember]
        public string DepartmentId { get; set; }
        [DataMember]
        public string RankCategoryId { get; set; }
        [DataMember]
        public bool IsShowSlots { get; set; }
        [DataMember]
        public bool IsShowOptimised { get; set; }
        [DataMember]
        public bool IsViewByBerth { get; set; }
        [DataMember]
        public bool IsShowSuggestedRecruitment { get; set; }
        [DataMember]
        public bool IsFromGanttView { get; set; }
        [DataMember]
        public bool IsShowSafeManning { get; set; }
        [DataMember]
        public string CrewRankGroupId { get; set; }
    }
}
