/*
 * Serializable record of one incident recommendation, with its text, number, status, assignee,
 * deadline, closure state and audit stamps. Every date except CreatedDate is nullable, and the id
 * strings are plain values with no checks.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class IncidentRecommendation
    {
        [DataMember]
        public string AssignedTo { get; set; }
        /// <summary>
        /// Closure, ClosureDate and Status are separate members, and nothing in the class keeps
        /// them in step, so a closed flag with a null date is representable.
        /// </summary>
        [DataMember]
        public bool? Closure { get; set; }
        [DataMember]
        public DateTime? ClosureDate { get; set; }
        /// <summary>
        /// Unlike the other dates this is a non-nullable DateTime, so an unset value is
        /// DateTime.MinValue and cannot be told apart from a sent one by nullness.
        /// </summary>
        [DataMember]
        public DateTime CreatedDate { get; set; }
        [DataMember]
        public DateTime? Deadline { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string IadId { get; set; }
        [DataMember]
        public string IaeId { get; set; }
        [DataMember]
        public string ImrId { get; set; }
        [DataMember]
        public string Number { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
    }
}
