/*
 * Describes one crew service event as a data contract, pairing the event, crew, rank and service
 * ids with display strings such as descriptions, owner, technical office and vessel name.
 * EventDate and AddedOn are non-nullable and default to DateTime.MinValue. The service start and
 * end dates are nullable.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class CrewServiceEventDetail
    {
        [DataMember]
        public string ServiceId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public DateTime EventDate { get; set; }
        [DataMember]
        public string EventId { get; set; }
        [DataMember]
        public string EventType { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string StsId { get; set; }
        [DataMember]
        public string AddedBy { get; set; }
        [DataMember]
        public DateTime AddedOn { get; set; }
        [DataMember]
        public string EventTypeDescription { get; set; }
        [DataMember]
        public string Owner { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public DateTime? ServiceEndDate { get; set; }
        [DataMember]
        public DateTime? ServiceStartDate { get; set; }
        [DataMember]
        public string TechnicalOffice { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public bool IsCancelled { get; set; }
        /// <summary>
        /// IsServiceCancelled is stored separately from IsCancelled, and nothing in this type ties
        /// the two values together, so each must be checked on its own.
        /// </summary>
        [DataMember]
        public bool IsServiceCancelled { get; set; }
        [DataMember]
        public string StsDescription { get; set; }
    }
}
