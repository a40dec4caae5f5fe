/*
 * Gives per-job-type work-order totals for one vessel. The three counts are independent ints, and
 * nothing here keeps CriticalJobCount or InsufficientSpareWOCount within Count.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class WorkOrderJobTypeDetail
    {
        [DataMember]
        public int Count { get; set; }
        [DataMember]
        public string JobTypeShortCode { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string PjcId { get; set; }
        [DataMember]
        public string JobTypeDescription { get; set; }
        [DataMember]
        public int CriticalJobCount { get; set; }
        [DataMember]
        public int InsufficientSpareWOCount { get; set; }
    }
}
