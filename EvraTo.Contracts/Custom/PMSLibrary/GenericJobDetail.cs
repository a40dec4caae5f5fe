/*
 * Complete library job definition. It bundles scalar settings with nested lists of attribute
 * parameters, permit mappings, round parameters, schedule tasks and interval values. The nested
 * types come from both the contract namespaces and the framework data-service namespaces, and each
 * of them must be serializable by DataContractSerializer for a GenericJobDetail to cross the wire.
 * Every flag here is a non-nullable bool, so an omitted flag reads as false, and every list reads
 * as null when omitted.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PMSLibrary;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Contracts.Custom.PMSLibrary
{
    [DataContract]
    public class GenericJobDetail
    {
        /// <summary>
        /// The three leading lists each use a type from another namespace imported above, and each
        /// list deserializes to null, not empty, when absent.
        /// </summary>
        [DataMember]
        public List<PmsAttributeValueParameter> AdditionalParameter { get; set; }
        [DataMember]
        public List<PPMJobParameterMap> RecommendedPermitList { get; set; }
        [DataMember]
        public List<RoundsJobParameter> Parameters { get; set; }
        [DataMember]
        public string PjbId { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string PjdId { get; set; }
        [DataMember]
        public string PjcId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string JobClassId { get; set; }
        [DataMember]
        public string JobScheduleId { get; set; }
        [DataMember]
        public string ScheduleBasedOnId { get; set; }
        [DataMember]
        public string CbtId { get; set; }
        /// <summary>
        /// Criticality is a plain bool here, while GenericSearchJobRequest sends criticality as an
        /// int. Mapping between the two has to convert explicitly.
        /// </summary>
        [DataMember]
        public bool Criticality { get; set; }
        [DataMember]
        public bool HSEAssessment { get; set; }
        [DataMember]
        public bool RequiredOfficeApproval { get; set; }
        [DataMember]
        public bool RequiredHODApproval { get; set; }
        [DataMember]
        public string JobIntervalTypeId { get; set; }
        [DataMember]
        public bool ReportFormRequired { get; set; }
        [DataMember]
        public bool ReportFormDataMigrationRequired { get; set; }
        [DataMember]
        public string PjlId { get; set; }
        [DataMember]
        public string FormId { get; set; }
        [DataMember]
        public string IndicationtypeId { get; set; }
        /// <summary>
        /// Schedule tasks name these flags JsaRequired and JsaPermitRequired. The names differ, so
        /// code moving values between the types must pair them by hand.
        /// </summary>
        [DataMember]
        public bool IsJsaRequired { get; set; }
        [DataMember]
        public bool IsJsaPermit { get; set; }
        [DataMember]
        public string RoundJobComponentTitle { get; set; }
        [DataMember]
        public JobDescription JobDescription { get; set; }
        /// <summary>
        /// The property name is the wire name, so keep its exact casing when mapping.
        /// </summary>
        [DataMember]
        public bool PJBEFomRequired { get; set; }
        [DataMember]
        public string PJBOriginSource { get; set; }
        /// <summary>
        /// Each schedule task nests its own spare, rank, parameter and interval lists, so this
        /// member can carry a deep object graph.
        /// </summary>
        [DataMember]
        public List<GenericScheduleTask> ScheduleTask { get; set; }
        [DataMember]
        public List<GenericJobIntervalValue> JobIntervalValue { get; set; }
    }
}
