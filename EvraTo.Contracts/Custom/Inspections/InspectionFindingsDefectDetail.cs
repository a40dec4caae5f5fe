/*
 * Data contract describing one defect: string ids, numbers and references, two nullable dates, a
 * status and a requisition id with a count. It carries InspectionId and FindingId under the same
 * member names that InspectionDefectRequest uses.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class InspectionFindingsDefectDetail
    {
        [DataMember]
        public string DefectId { get; set; }
        [DataMember]
        public string AccCode { get; set; }
        [DataMember]
        public string Priority { get; set; }
        [DataMember]
        public string DefectTitle { get; set; }
        [DataMember]
        public DateTime? CurrentDueDate { get; set; }
        /// <summary>
        /// The lower-case c in Datecompleted is part of the wire name. Changing the casing renames
        /// the serialized member, and callers using the current name would stop matching.
        /// </summary>
        [DataMember]
        public DateTime? Datecompleted { get; set; }
        [DataMember]
        public string InspectionId { get; set; }
        [DataMember]
        public string FindingId { get; set; }
        [DataMember]
        public string VesRefNo { get; set; }
        [DataMember]
        public string InspRefNo { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string DefectNo { get; set; }
        [DataMember]
        public string PlannedFor { get; set; }
        [DataMember]
        public string DefectStatus { get; set; }
        [DataMember]
        public string RequisitionId { get; set; }
        /// <summary>
        /// Non-nullable int, so an unset count and a real zero both arrive as 0.
        /// </summary>
        [DataMember]
        public int RequisitionCount { get; set; }
    }
}
