/*
 * Describes one counter node: component name and id, run-time id, interval type, and
 * ParentComponentRunTimeId, which refers to the parent by run-time id rather than by component id.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class CounterComponentTreeResponse
    {
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string ComponentRunTimeId { get; set; }
        [DataMember]
        public string IntervalTypeId { get; set; }
        [DataMember]
        public string ParentComponentRunTimeId { get; set; }
    }
}
