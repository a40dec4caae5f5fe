/*
 * Holds one crew member's row for a vessel report as a data contract: ids for berth type, crew,
 * rank, service and comment, sign-on and relief dates, and flags for editing, confirmation and
 * report inclusion.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.BaseContracts
{
    [DataContract]
    public class VesselCrewDetails
    {
        [DataMember]
        public string BerthTypeId { get; set; }
        /// <summary>
        /// Nullable, so an absent relief date serializes as null rather than as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? CrewDueRelief { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewPCN { get; set; }
        [DataMember]
        public string CrewReportComment { get; set; }
        [DataMember]
        public string CrewReportCommentId { get; set; }
        [DataMember]
        public DateTime? CrewSignOn { get; set; }
        [DataMember]
        public bool ExcludeInReport { get; set; }
        [DataMember]
        public string HrdId { get; set; }
        [DataMember]
        public bool IsCommentsEdited { get; set; }
        [DataMember]
        public bool IsCrewConfirmed { get; set; }
        [DataMember]
        public bool IsCrewOnsigner { get; set; }
        /// <summary>
        /// A plain settable flag; nothing in this class sets it when the other members change.
        /// </summary>
        [DataMember]
        public bool IsDirty { get; set; }
        [DataMember]
        public string RankCategoryId { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public bool RemoveCrewFromReport { get; set; }
        [DataMember]
        public string ServiceId { get; set; }
        /// <summary>
        /// Stays null unless a caller assigns a list; no empty list is created here.
        /// </summary>
        [DataMember]
        public List<string> ValidRuleIds { get; set; }
    }
}
