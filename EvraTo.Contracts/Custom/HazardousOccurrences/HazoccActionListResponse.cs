/*
 * One row of an action list: ids, action text and type, responsibility, due date, description,
 * closure data, a links count and the action taken.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class HazoccActionListResponse
    {
        [DataMember]
        public string IaeId { get; set; }
        [DataMember]
        public string ActionToBeTaken { get; set; }
        [DataMember]
        public string ImrId { get; set; }
        [DataMember]
        public string ActionType { get; set; }
        [DataMember]
        public string Responsibility { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public string ActionDescription { get; set; }
        [DataMember]
        public DateTime? ClosureDate { get; set; }
        [DataMember]
        public string ClosedBy { get; set; }
        /// <summary>
        /// Nullable, so an unknown links count stays distinct from zero.
        /// </summary>
        [DataMember]
        public int? LinksCount { get; set; }
        [DataMember]
        public string ActionTaken { get; set; }
        [DataMember]
        public string ActionTakenDescription { get; set; }
        [DataMember]
        public string VlkIdResponsibility { get; set; }
        [DataMember]
        public string VlkIdClosedByResponsibility { get; set; }
        /// <summary>
        /// Unlike DueDate and ClosureDate, this DateTime is not nullable, so a missing value
        /// arrives as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime ActionDate { get; set; }
    }
}
