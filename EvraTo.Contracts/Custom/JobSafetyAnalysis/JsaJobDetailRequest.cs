/*
 * Filters one vessel's job safety analysis jobs by risk type, status and job type id lists, job
 * name and an optional date range. Four boolean switches narrow the result further.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.JobSafetyAnalysis
{
    [DataContract]
    public class JsaJobDetailRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// riskType keeps its lower-case name, and since its DataMember sets no Name, that spelling
        /// is also its serialized member name.
        /// </summary>
        [DataMember]
        public RiskAssessment? riskType { get; set; }
        [DataMember]
        public List<string> StatusIdList { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public List<string> JobTypeIdList { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public bool IsFromOverviewCompletedJobs { get; set; }
        [DataMember]
        public bool IsNotIncludeCancelledJsa { get; set; }
        [DataMember]
        public bool IsOverdueForClosure { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public bool IsReducedRisk { get; set; }
    }
}
