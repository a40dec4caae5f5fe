/*
 * One result row of a finding search. It holds identifiers, references, type, due and cleared
 * dates, description, risk area and action counts, plus the responsible rank, role or third party
 * and whether a defect is linked.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.InspectionManager
{
    [DataContract]
    public class InspectionFindingSearchResponse
    {
        [DataMember]
        public bool IsDefectLinked { get; set; }
        [DataMember]
        public string FindingId { get; set; }
        [DataMember]
        public string InspectionId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesRefNo { get; set; }
        [DataMember]
        public string ChapterRefNo { get; set; }
        [DataMember]
        public string FindingTypeId { get; set; }
        [DataMember]
        public string InspectionType { get; set; }
        [DataMember]
        public string Type { get; set; }
        /// <summary>
        /// DateDue and DateCleared are nullable dates, sent as null when unset.
        /// </summary>
        [DataMember]
        public DateTime? DateDue { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string RiskAssessmentAreaName { get; set; }
        /// <summary>
        /// ActionCount and ClearedActionCount are nullable, so a null count is distinct from zero.
        /// Nothing here keeps ClearedActionCount at or below ActionCount.
        /// </summary>
        [DataMember]
        public int? ActionCount { get; set; }
        [DataMember]
        public int? ClearedActionCount { get; set; }
        [DataMember]
        public DateTime? DateCleared { get; set; }
        [DataMember]
        public string VlkIdResponsibility { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankName { get; set; }
        [DataMember]
        public string RoleName { get; set; }
        [DataMember]
        public string ThirdPartyPosition { get; set; }
    }
}
