/*
 * Describes one row of a port-planning report: a port call with its port, country, charter and
 * vessel, joined with a planned activity, its status, priority, alert acknowledgement dates and
 * the events tied to that call. The class has no logic. Under DataContractSerializer only
 * [DataMember] properties are written. Each is written under its property name and, with no Order
 * set, in alphabetical order rather than declaration order. Renaming a property therefore changes
 * the wire contract for every client.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.VoyageReporting;

namespace EvraTo.Contracts.Custom.PortPlanning
{
    [DataContract]
    public class PortPlanningReport
    {
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string ActivityName { get; set; }
        [DataMember]
        public DateTime? AlertAckEnableDate { get; set; }
        [DataMember]
        public string CharterCompanyCode { get; set; }
        [DataMember]
        public string CharterNumber { get; set; }
        [DataMember]
        public string CountryCode { get; set; }
        [DataMember]
        public bool IsKeyHubPort { get; set; }
        /// <summary>
        /// Non-nullable, so a message without this element deserializes to 0 rather than to an
        /// absent value.
        /// </summary>
        [DataMember]
        public int NumberOfAgents { get; set; }
        [DataMember]
        public string PortName { get; set; }
        /// <summary>
        /// EventCodes and EventDates are two separate lists with no code pairing them, and nothing
        /// here keeps their lengths equal, so a reader walking them index by index must compare
        /// counts first.
        /// </summary>
        [DataMember]
        public List<string> EventCodes { get; set; }
        [DataMember]
        public List<DateTime> EventDates { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public DateTime? EospDate { get; set; }
        [DataMember]
        public DateTime? EtdDate { get; set; }
        [DataMember]
        public string ActivityId { get; set; }
        [DataMember]
        public string CharterId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string CharterVessel { get; set; }
        [DataMember]
        public string CharterType { get; set; }
        /// <summary>
        /// CharterVoyage is nullable, unlike NumberOfAgents, so a missing voyage stays null instead
        /// of becoming 0.
        /// </summary>
        [DataMember]
        public int? CharterVoyage { get; set; }
        [DataMember]
        public DateTime? LastAcknowledgeDateOnVessel { get; set; }
        [DataMember]
        public DateTime? LastAcknowledgeDateOnOffice { get; set; }
        [DataMember]
        public string PlkIdActivityStatus { get; set; }
        [DataMember]
        public string ActivityStatusName { get; set; }
        [DataMember]
        public string Priority { get; set; }
        [DataMember]
        public string PriorityId { get; set; }
        [DataMember]
        public bool HasPortAgent { get; set; }
        [DataMember]
        public bool IsEditable { get; set; }
        [DataMember]
        public bool HasPortAlert { get; set; }
        /// <summary>
        /// Holds PositionListPreviewEvent objects from the voyage-reporting contracts, which is why
        /// that namespace is imported.
        /// </summary>
        [DataMember]
        public List<PositionListPreviewEvent> Events { get; set; }
    }
}
