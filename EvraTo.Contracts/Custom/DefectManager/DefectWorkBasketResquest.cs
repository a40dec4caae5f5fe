/*
 * Serializable filter set for a defect work basket query. It holds list filters such as Status,
 * Category, Type and Priority, an optional date range, single string filters and many boolean
 * switches.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.DefectManager
{
    [DataContract]
    public class DefectWorkBasketResquest
    {
        /// <summary>
        /// A list is null when not sent, and an empty list is a different value, so code reading a
        /// filter has to handle both.
        /// </summary>
        [DataMember]
        public List<string> Status { get; set; }
        /// <summary>
        /// FromDate and ToDate are each optional, and the type does not check that FromDate comes
        /// before ToDate.
        /// </summary>
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// Plain bool switches read false when omitted, so a missing switch and an explicit false
        /// look the same. Only IsSelectAllStatus, being bool?, can also be null.
        /// </summary>
        [DataMember]
        public bool IsOverdue { get; set; }
        [DataMember]
        public List<string> Category { get; set; }
        [DataMember]
        public bool IsDue { get; set; }
        [DataMember]
        public bool IsShowAllDefect { get; set; }
        [DataMember]
        public List<string> Type { get; set; }
        [DataMember]
        public List<string> CocStatus { get; set; }
        [DataMember]
        public bool AddedInDamageForm { get; set; }
        [DataMember]
        public bool IsOffHire { get; set; }
        [DataMember]
        public List<string> DefectSystemAreaId { get; set; }
        [DataMember]
        public List<string> FlagStatus { get; set; }
        [DataMember]
        public bool IsCritical { get; set; }
        [DataMember]
        public List<string> VoiRatingIds { get; set; }
        [DataMember]
        public bool? IsSelectAllStatus { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string DefectNumber { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        /// <summary>
        /// PlanningFilter is declared nullable, so it can be null when not sent.
        /// </summary>
        [DataMember]
        public DefectPlanningFilter? PlanningFilter { get; set; }
        [DataMember]
        public bool GuaranteeClaimRequired { get; set; }
        [DataMember]
        public bool IsDefect { get; set; }
        [DataMember]
        public List<string> Priority { get; set; }
        [DataMember]
        public string TopSystemAreaId { get; set; }
        [DataMember]
        public DateTime? NewReportedDate { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public bool IsShowRescheduledDefects { get; set; }
        [DataMember]
        public bool IsDefectCreatedOnCriticalComponent { get; set; }
        [DataMember]
        public bool IsShowOpenCoc { get; set; }
    }
}
