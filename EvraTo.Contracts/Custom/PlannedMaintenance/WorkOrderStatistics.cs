/*
 * Holds one labelled count for a vessel. SortOrder is only carried, and nothing in this type
 * orders results by it.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class WorkOrderStatistics
    {
        [DataMember]
        public string Label { get; set; }
        [DataMember]
        public int SortOrder { get; set; }
        [DataMember]
        public int StatCount { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
