/*
 * Serializable item for a grouped listing. GroupHeader and Category group the entries, the
 * nullable SortIndex orders them, and RecordCount comes with a LastCounterUpdateDate.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class PMSAwatingApprovalDetail
    {
        [DataMember]
        public string GroupHeader { get; set; }
        [DataMember]
        public string Category { get; set; }
        [DataMember]
        public int? SortIndex { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string Header { get; set; }
        [DataMember]
        public string Label { get; set; }
        [DataMember]
        public DateTime? LastCounterUpdateDate { get; set; }
        [DataMember]
        public int? RecordCount { get; set; }
        /// <summary>
        /// Reads back false when absent.
        /// </summary>
        [DataMember]
        public bool IsVesselData { get; set; }
    }
}
