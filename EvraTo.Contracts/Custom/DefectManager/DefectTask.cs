/*
 * Describes one task as a serializable data contract, with a nullable completion date and a count
 * of mapped work orders.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DefectManager
{
    [DataContract]
    public class DefectTask
    {
        [DataMember]
        public string TaskName { get; set; }
        [DataMember]
        public DateTime? EstimatedCompletionDate { get; set; }
        [DataMember]
        public string DtlId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        /// <summary>
        /// Not nullable, so a missing count reads as 0, the same as a real count of zero.
        /// </summary>
        [DataMember]
        public int MappedWorkOrderCount { get; set; }
    }
}
