/*
 * One related job reported alongside a work order: its identifiers, a reason id with a free
 * comment, and a list of ScheduleTaskHSERisk items. ReportWorkOrder.RelatedJobs holds a list of
 * these.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ReportRelatedJob
    {
        [DataMember]
        public string CommentForReason { get; set; }
        [DataMember]
        public string PstId { get; set; }
        [DataMember]
        public string ReasonId { get; set; }
        [DataMember]
        public List<ScheduleTaskHSERisk> Risks { get; set; }
        [DataMember]
        public string DwrId { get; set; }
        [DataMember]
        public string PwoId { get; set; }
        [DataMember]
        public string PwhId { get; set; }
    }
}
