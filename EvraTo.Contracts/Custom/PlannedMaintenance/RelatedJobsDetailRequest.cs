/*
 * Request for jobs related to a work order, narrowed by vessel, component and interval type;
 * Interval is a plain int, so an omitted value arrives as 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class RelatedJobsDetailRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string WorkOrderId { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string IntervaltypeId { get; set; }
        [DataMember]
        public int Interval { get; set; }
    }
}
