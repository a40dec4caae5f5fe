/*
 * Reports one inspection finding linked to a component. It holds the inspection type and date, the
 * finding's two reference numbers, its description, due and clear dates, whether a defect or
 * requisition is linked, and its action counts.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class LinkedFindingForComponentResponse
    {
        [DataMember]
        public string VstId { get; set; }
        [DataMember]
        public string VrpId { get; set; }
        [DataMember]
        public string InspectionType { get; set; }
        [DataMember]
        public DateTime? InspectionDoneDate { get; set; }
        [DataMember]
        public string FindingId { get; set; }
        [DataMember]
        public string FindingVesRefNo { get; set; }
        [DataMember]
        public string FindingInspRefNo { get; set; }
        [DataMember]
        public string FindingDescription { get; set; }
        [DataMember]
        public DateTime? FindingDueDate { get; set; }
        /// <summary>
        /// A null FindingClearDate is the only sign in this contract that the finding has not been
        /// cleared.
        /// </summary>
        [DataMember]
        public DateTime? FindingClearDate { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        /// <summary>
        /// Plain bools, so false is sent both for an explicit no and when the member was missing.
        /// </summary>
        [DataMember]
        public bool IsDefectLinked { get; set; }
        [DataMember]
        public bool IsRequisitionLinked { get; set; }
        /// <summary>
        /// Plain int counts that default to 0 when absent; the two are separate values and nothing
        /// here relates one to the other.
        /// </summary>
        [DataMember]
        public int ManageActionCount { get; set; }
        [DataMember]
        public int ClearedActionCount { get; set; }
    }
}
