/*
 * Data contract for one crew document row. It holds crew ids, names and PCN, the document name and
 * id, creation date, mobilisation cell, planning status, nationality, next planned set, recruiter
 * and mobiliser.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewDocumentSummary
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewDocumentId { get; set; }
        [DataMember]
        public string PCN { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string DocumentName { get; set; }
        [DataMember]
        public string DocumentId { get; set; }
        [DataMember]
        public DateTime? CreatedOnDate { get; set; }
        /// <summary>
        /// MobilizationCell carries the cell text and MobilizationCellID its id, as two separate
        /// strings.
        /// </summary>
        [DataMember]
        public string MobilizationCell { get; set; }
        [DataMember]
        public string MobilizationCellID { get; set; }
        /// <summary>
        /// IsCrewLock is a plain bool, so it reads false when not sent.
        /// </summary>
        [DataMember]
        public bool IsCrewLock { get; set; }
        [DataMember]
        public string PlanningStatusId { get; set; }
        [DataMember]
        public string Nationality { get; set; }
        [DataMember]
        public string NextPlannedSetId { get; set; }
        [DataMember]
        public string RecruiterName { get; set; }
        [DataMember]
        public string MobilisedBy { get; set; }
    }
}
