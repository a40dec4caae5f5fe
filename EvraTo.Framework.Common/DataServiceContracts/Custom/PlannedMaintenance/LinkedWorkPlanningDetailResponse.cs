/*
 * Response row for a linked work planning entry: its title and period, location, status with name
 * and colour, risk factor data, the performing authority's crew, rank and name, and the source and
 * related ids.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class LinkedWorkPlanningDetailResponse
    {
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public string LocationName { get; set; }
        [DataMember]
        public string MlaIdRiskFactor { get; set; }
        [DataMember]
        public string MlaIdStatus { get; set; }
        /// <summary>
        /// The performing authority is flattened into six PerformingAuthority members rather than a
        /// nested object, so each is read on its own and any of them may be null.
        /// </summary>
        [DataMember]
        public string PerformingAuthorityCrwId { get; set; }
        [DataMember]
        public string PerformingAuthorityCrwIdTp { get; set; }
        [DataMember]
        public string PerformingAuthorityForename { get; set; }
        [DataMember]
        public string PerformingAuthorityRankDescription { get; set; }
        [DataMember]
        public string PerformingAuthorityRnkId { get; set; }
        [DataMember]
        public string PerformingAuthoritySurname { get; set; }
        [DataMember]
        public string PjbId { get; set; }
        [DataMember]
        public string PstId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        /// <summary>
        /// An int? next to the MlaIdRiskFactor, RiskFactorName and RiskFactorDetails strings; null
        /// means no numeric factor was supplied.
        /// </summary>
        [DataMember]
        public int? RiskFactor { get; set; }
        [DataMember]
        public string RiskFactorDetails { get; set; }
        [DataMember]
        public string RiskFactorName { get; set; }
        [DataMember]
        public string SourceHistoryId { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string SourceTypeId { get; set; }
        /// <summary>
        /// A plain string passed through exactly as the service sends it.
        /// </summary>
        [DataMember]
        public string StatusColor { get; set; }
        [DataMember]
        public string StatusName { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string WorkPlanningId { get; set; }
        [DataMember]
        public string WorkPlanningTitle { get; set; }
    }
}
