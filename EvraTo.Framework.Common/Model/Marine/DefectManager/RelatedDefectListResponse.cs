/*
 * Data contract for one row of a defect list: ids, number, name, category, site type, status as an
 * id plus two texts, priority, project, account and guarantee claim codes, dates and flags.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.DefectManager
{
    [DataContract]
    public class RelatedDefectListResponse
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string DwoId { get; set; }
        [DataMember]
        public string DefectNumber { get; set; }
        [DataMember]
        public string DefectName { get; set; }
        [DataMember]
        public string Category { get; set; }
        [DataMember]
        public string SiteTypeDescription { get; set; }
        /// <summary>
        /// Nullable count, so a row with no figure stays null instead of 0.
        /// </summary>
        [DataMember]
        public int? RequisitionCount { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string Priority { get; set; }
        [DataMember]
        public string ProjectDescription { get; set; }
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public string GuaranteeClaimCode { get; set; }
        /// <summary>
        /// Estimated, actual and original due dates are all nullable DateTime; unset ones serialize
        /// as nil.
        /// </summary>
        [DataMember]
        public DateTime? EstimatedCompleteDate { get; set; }
        [DataMember]
        public DateTime? ActualCompleteDate { get; set; }
        /// <summary>
        /// IsCritical and GuaranteeClaimRequired are bool?, which gives a third, unset state beside
        /// true and false.
        /// </summary>
        [DataMember]
        public bool? IsCritical { get; set; }
        [DataMember]
        public string YardGuaranteeClaimNumber { get; set; }
        [DataMember]
        public bool? GuaranteeClaimRequired { get; set; }
        [DataMember]
        public DateTime? OriginalDueDate { get; set; }
    }
}
