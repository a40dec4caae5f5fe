/*
 * Data contract bundling the related ids for one job entry: source, schedule task, component,
 * PpwId, job, status and system area. It also carries a nullable actual completion date.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class COWNavigationDetail
    {
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string ScheduleTaskId { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string PpwId { get; set; }
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public DateTime? ActualCompletionDate { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
    }
}
