/*
 * Describes one planned job tied to a component for material planning, as a serializable data
 * contract.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Purchasing
{
    [DataContract]
    public class MaterialPlanningJobDetail
    {
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string PjbId { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        /// <summary>
        /// JobFromInterval and DueDate are nullable and may be unset, while JobInterval is a plain
        /// int that defaults to 0.
        /// </summary>
        [DataMember]
        public int? JobFromInterval { get; set; }
        [DataMember]
        public string JobIntervalShortCode { get; set; }
        [DataMember]
        public string JobIntervalDescription { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public int JobInterval { get; set; }
    }
}
