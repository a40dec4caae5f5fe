/*
 * Carries a job with its risk, schedule and status details plus two permit lists of different
 * element types, as a serializable contract without logic.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class WorkOrderJsaJobDetail
    {
        [DataMember]
        public string JobId { get; set; }
        /// <summary>
        /// The element type is written fully qualified because its JobSafetyAnalysis namespace has
        /// no using directive here.
        /// </summary>
        [DataMember]
        public List<EvraTo.Contracts.Custom.JobSafetyAnalysis.JSAAttributeDetail> JsaPermitList { get; set; }
        [DataMember]
        public int RefNo { get; set; }
        [DataMember]
        public string UpdatedSite { get; set; }
        [DataMember]
        public DateTime? EstimatedEndDate { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string JobType { get; set; }
        [DataMember]
        public string JobTypeId { get; set; }
        [DataMember]
        public DateTime? ProposedStartDate { get; set; }
        [DataMember]
        public int? RiskFactor { get; set; }
        [DataMember]
        public string RiskFactorDescription { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public DateTime? CrewMeetingDate { get; set; }
        /// <summary>
        /// PermitList holds PPMJobParameterMap items and is separate from JsaPermitList above;
        /// either list may be null when not sent.
        /// </summary>
        [DataMember]
        public List<PPMJobParameterMap> PermitList { get; set; }
    }
}
