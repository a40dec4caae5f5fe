/*
 * Gives one row of a workflow maintainer listing. It holds module and workflow ids and names, a
 * sort index, audit fields and a total record count.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.WorkFlowMaintainer
{
    [DataContract]
    public class WorkFlowMaintainerListResponse
    {
        /// <summary>
        /// CreatedDate, UpdatedDate and IsDeleted are nullable, so null means not supplied rather
        /// than DateTime.MinValue or false.
        /// </summary>
        [DataMember]
        public DateTime? CreatedDate { get; set; }
        [DataMember]
        public DateTime? UpdatedDate { get; set; }
        [DataMember]
        public bool? IsDeleted { get; set; }
        [DataMember]
        public decimal? SortIndex { get; set; }
        [DataMember]
        public string WorkFlowMaintainerModuleId { get; set; }
        [DataMember]
        public string ModuleIdentifier { get; set; }
        [DataMember]
        public string ModuleName { get; set; }
        [DataMember]
        public string WorkFlowId { get; set; }
        [DataMember]
        public string WorkFlowName { get; set; }
        [DataMember]
        public string WorkFlowTemplateId { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        /// <summary>
        /// TotalRecords is a non-nullable int and reads 0 when unset.
        /// </summary>
        [DataMember]
        public int TotalRecords { get; set; }
    }
}
