/*
 * Holds one job row for import: its name, class, interval type, schedule and indication settings,
 * its approval and HSE flags, the job description object and a list of interval values.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ImportJobDetail
    {
        [DataMember]
        public bool Criticality { get; set; }
        /// <summary>
        /// JobDescription and JobIntervalValue reuse other contract types, so those types must also
        /// be serializable data contracts.
        /// </summary>
        [DataMember]
        public JobDescription JobDescription { get; set; }
        [DataMember]
        public string JobIntervalTypeId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string CbtId { get; set; }
        [DataMember]
        public bool HSEAssessment { get; set; }
        [DataMember]
        public string IndicationtypeId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string JobClassId { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string JobScheduleId { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string PjbId { get; set; }
        [DataMember]
        public string PjcId { get; set; }
        [DataMember]
        public string PjdId { get; set; }
        [DataMember]
        public string PjlId { get; set; }
        [DataMember]
        public bool ReportFormRequired { get; set; }
        [DataMember]
        public bool RequiredHODApproval { get; set; }
        [DataMember]
        public bool RequiredOfficeApproval { get; set; }
        [DataMember]
        public string ScheduleBasedOnId { get; set; }
        /// <summary>
        /// SrNo is a plain int that reads 0 when unset, and nothing here keeps it unique across
        /// rows.
        /// </summary>
        [DataMember]
        public int SrNo { get; set; }
        /// <summary>
        /// JobIntervalValue is a list that may arrive null or empty.
        /// </summary>
        [DataMember]
        public List<JobIntervalValue> JobIntervalValue { get; set; }
    }
}
