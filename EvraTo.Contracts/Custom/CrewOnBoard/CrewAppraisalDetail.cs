/*
 * Describes one crew appraisal as a serializable contract. It holds the appraised crew member's
 * rank, the appraiser's name and rank, the appraisal type and reason, status, vessel and review
 * period.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.CrewOnBoard
{
    [DataContract]
    public class CrewAppraisalDetail
    {
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string AppraisalType { get; set; }
        [DataMember]
        public string ReasonDescription { get; set; }
        /// <summary>
        /// All three dates are nullable, so a record may lack a report date or review bounds and
        /// still serialize.
        /// </summary>
        [DataMember]
        public DateTime? ReportDate { get; set; }
        [DataMember]
        public DateTime? ReviewEndDate { get; set; }
        [DataMember]
        public string AppraisedByFirstName { get; set; }
        [DataMember]
        public string AppraisedByMiddelName { get; set; }
        [DataMember]
        public string AppraisedByLastName { get; set; }
        [DataMember]
        public string AppraisedByRankShortCode { get; set; }
        [DataMember]
        public string AppraisedByRankDescription { get; set; }
        /// <summary>
        /// Status comes as a description and as a separate StatusShortCode, both plain strings with
        /// no enum behind them.
        /// </summary>
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        [DataMember]
        public DateTime? ReviewStartDate { get; set; }
        /// <summary>
        /// CahId, VesselId, CrewId, RankId and SetId are key strings kept next to the display
        /// fields.
        /// </summary>
        [DataMember]
        public string CahId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string SetId { get; set; }
    }
}
