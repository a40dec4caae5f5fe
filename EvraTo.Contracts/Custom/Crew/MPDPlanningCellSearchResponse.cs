/*
 * Serializable row for one planning cell: its id, name, manager and site, counts of unplanned
 * vessels, unplanned and critical berths and slots, a manning factor, and a block of counts for a
 * previous result. It also lists the ids of the unplanned vessels.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class MPDPlanningCellSearchResponse
    {
        [DataMember]
        public string PlanningCellId { get; set; }
        [DataMember]
        public string PlanningCellName { get; set; }
        [DataMember]
        public string ManagerName { get; set; }
        [DataMember]
        public string SiteName { get; set; }
        [DataMember]
        public string PreviousResultRequestId { get; set; }
        /// <summary>
        /// Nullable, unlike the previous-result counts below, which read as 0 when absent. A row
        /// with no previous result therefore still carries zeros in them.
        /// </summary>
        [DataMember]
        public int? PreviousResultType { get; set; }
        [DataMember]
        public int UnplannedVesselCount { get; set; }
        [DataMember]
        public int UnplannedBerthCount { get; set; }
        [DataMember]
        public int CriticalBerthCount { get; set; }
        [DataMember]
        public int SlotCount { get; set; }
        [DataMember]
        public double ManningFactor { get; set; }
        [DataMember]
        public int PreviousResultVesselCount { get; set; }
        [DataMember]
        public int PreviousResultBerthCount { get; set; }
        [DataMember]
        public int PreviousResultRelieverCount { get; set; }
        [DataMember]
        public int PreviousResultRecruitmentCount { get; set; }
        [DataMember]
        public int PreviousResultPublishedCount { get; set; }
        [DataMember]
        public int PreviousResultDiscardCount { get; set; }
        [DataMember]
        public int PreviousResultRejectedCount { get; set; }
        [DataMember]
        public int PreviousResultAcceptedCount { get; set; }
        [DataMember]
        public int PreviousResultSlotCount { get; set; }
        [DataMember]
        public int PreviousResultSystemRejectedCount { get; set; }
        /// <summary>
        /// An omitted list deserializes as null, not empty, because the serializer runs no
        /// constructor and the type has no initializer. Nothing keeps UnplannedVesselCount equal to
        /// the list's Count.
        /// </summary>
        [DataMember]
        public System.Collections.Generic.List<string> UnplannedVesselIds { get; set; }
    }
}
