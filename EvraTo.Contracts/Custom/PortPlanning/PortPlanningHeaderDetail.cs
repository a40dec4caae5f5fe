/*
 * Header data of a port call for port planning. It holds much the same fields as
 * PortCallHeaderDetails, adding event codes and dates and an activity status id and name. Events
 * come three ways, as EventCodes, EventDates and the Events list of position events, in separate
 * lists whose entries this type does not link.
 */
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.VoyageReporting;

namespace EvraTo.Contracts.Custom.PortPlanning
{
    [DataContract]
    public class PortPlanningHeaderDetail
    {
        [DataMember]
        public string ActivityId { get; set; }
        [DataMember]
        public string ActivityName { get; set; }
        [DataMember]
        public string CharterCompanyCode { get; set; }
        [DataMember]
        public string CharterId { get; set; }
        [DataMember]
        public string CharterNumber { get; set; }
        [DataMember]
        public string CharterType { get; set; }
        [DataMember]
        public string CharterVessel { get; set; }
        [DataMember]
        public int? CharterVoyage { get; set; }
        [DataMember]
        public string CountryCode { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public List<string> EventCodes { get; set; }
        /// <summary>
        /// List&lt;DateTime&gt; holds non-nullable dates, so an event without a date cannot be
        /// placed in it. None of the three lists is initialized, so each is null until set.
        /// </summary>
        [DataMember]
        public List<DateTime> EventDates { get; set; }
        [DataMember]
        public List<PositionListPreviewEvent> Events { get; set; }
        [DataMember]
        public bool HasPortAgent { get; set; }
        [DataMember]
        public bool? HasPortAlert { get; set; }
        [DataMember]
        public bool IsEditable { get; set; }
        [DataMember]
        public int NumberOfAgents { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string PlkIdActivityStatus { get; set; }
        [DataMember]
        public string ActivityStatusName { get; set; }
    }
}
