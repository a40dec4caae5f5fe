/*
 * Serializable summary of one inspection finding: its ids, type, category, system area, work
 * order, assignee, dates and detail text, plus the parent inspection's type and date.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class InspectionFindingSummary
    {
        [DataMember]
        public string AssignedTo { get; set; }
        [DataMember]
        public string CategoryId { get; set; }
        /// <summary>
        /// DateCleared, DateIssued and DueDate are nullable and unrelated in this class; no
        /// ordering is checked.
        /// </summary>
        [DataMember]
        public DateTime? DateCleared { get; set; }
        [DataMember]
        public DateTime? DateIssued { get; set; }
        /// <summary>
        /// Name held beside DwoId with no link enforced between them.
        /// </summary>
        [DataMember]
        public string DefectWorkOrderName { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public string DwoId { get; set; }
        [DataMember]
        public string FindingId { get; set; }
        /// <summary>
        /// Type id paired with the InspectionFindingType text, not derived from it.
        /// </summary>
        [DataMember]
        public string FindingTypeId { get; set; }
        [DataMember]
        public string InspectionFindingType { get; set; }
        /// <summary>
        /// SystemArea text and SystemAreaId are independent strings.
        /// </summary>
        [DataMember]
        public string SystemArea { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VstId { get; set; }
        [DataMember]
        public string InspectionTypeName { get; set; }
        /// <summary>
        /// Nullable, so an unsent date stays null.
        /// </summary>
        [DataMember]
        public DateTime? InspectionDate { get; set; }
        [DataMember]
        public string Details { get; set; }
    }
}
