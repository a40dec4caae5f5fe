/*
 * Summarises one action on a finding, with its action and due dates, reporter, vessel, inspection
 * id and finding type.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class FindingActionSummary
    {
        [DataMember]
        public DateTime? ActionDate { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public string ActionDescription { get; set; }
        [DataMember]
        public string ActionId { get; set; }
        [DataMember]
        public string FindingId { get; set; }
        /// <summary>
        /// Inspection refers to a contract type that declares no members. This property therefore
        /// serializes as an empty element and tells only whether it is present or null.
        /// </summary>
        [DataMember]
        public FindingActionSummaryTypes.Inspection Inspection { get; set; }
        [DataMember]
        public string InspectionId { get; set; }
        /// <summary>
        /// IsClear is a byte here, as in FindingActionLite, so values other than 0 and 1 pass
        /// through unchanged.
        /// </summary>
        [DataMember]
        public byte IsClear { get; set; }
        [DataMember]
        public string ReportedBy { get; set; }
        [DataMember]
        public string ReportedByUserId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string InspectionFindingType { get; set; }
    }
}
