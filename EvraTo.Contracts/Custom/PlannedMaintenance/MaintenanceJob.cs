/*
 * Carries a whole maintenance job: flags for criticality, approvals, report form, JSA, tools,
 * training and control of work, plus schedule tasks, interval values, recommended permits,
 * parameters and additional attribute values. It also holds vessel, class and request status ids.
 * It mixes contracts from this namespace with types from the imported data-service contracts
 * namespace, and all of them must be serializable for the job to be sent.
 */
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class MaintenanceJob
    {
        [DataMember]
        public string Comments { get; set; }
        /// <summary>
        /// IsDeleted and IsShortlisted are plain bools that default to false when the payload omits
        /// them.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public bool IsShortlisted { get; set; }
        [DataMember]
        public string PjbId { get; set; }
        [DataMember]
        public string TechnicalApprovalStatusId { get; set; }
        /// <summary>
        /// From here the flags are bool?, so each can be true, false or unset.
        /// </summary>
        [DataMember]
        public bool? Criticality { get; set; }
        [DataMember]
        public bool? HSEAssessment { get; set; }
        [DataMember]
        public bool? RequiredOfficeApproval { get; set; }
        [DataMember]
        public bool? RequiredHODApproval { get; set; }
        [DataMember]
        public bool? ReportFormRequired { get; set; }
        [DataMember]
        public bool? IsJsaRequired { get; set; }
        [DataMember]
        public bool? IsJsaPermit { get; set; }
        [DataMember]
        public bool? ToolsAndJigsRequired { get; set; }
        [DataMember]
        public bool? CertificationAndTrainingRequired { get; set; }
        [DataMember]
        public bool? GoThroughControlOfWork { get; set; }
        [DataMember]
        public string IndicationtypeId { get; set; }
        /// <summary>
        /// List members stay null when omitted from the payload, so code reading them must handle
        /// null as well as empty.
        /// </summary>
        [DataMember]
        public List<ScheduleTask> ScheduleTask { get; set; }
        [DataMember]
        public List<JobIntervalValue> JobIntervalValue { get; set; }
        [DataMember]
        public List<PPMJobParameterMap> RecommendedPermitList { get; set; }
        [DataMember]
        public List<RoundsJobParameter> Parameters { get; set; }
        [DataMember]
        public string PjcId { get; set; }
        [DataMember]
        public List<PmsAttributeValueParameter> AdditionalParameter { get; set; }
        [DataMember]
        public string CbtId { get; set; }
        [DataMember]
        public string JobIntervalTypeId { get; set; }
        [DataMember]
        public string PjlId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string EtpId { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string RequestStatus { get; set; }
    }
}
