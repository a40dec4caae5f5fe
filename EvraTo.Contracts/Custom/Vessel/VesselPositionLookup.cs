/*
 * Describes one vessel position entry as a data contract: port and country, an activity with from
 * and to statuses and a status name, alert and agent flags, a position date with an optional
 * range, and preview events.
 */
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Vessel
{
    [DataContract]
    public class VesselPositionLookup
    {
        [DataMember]
        public string CountryCode { get; set; }
        [DataMember]
        public string Port { get; set; }
        /// <summary>
        /// PositionDate is a non-nullable DateTime holding DateTime.MinValue when unset, while
        /// FromDate and ToDate may be null.
        /// </summary>
        [DataMember]
        public DateTime PositionDate { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string UNLocode { get; set; }
        [DataMember]
        public string ActivityName { get; set; }
        [DataMember]
        public string FromStatus { get; set; }
        /// <summary>
        /// HasPortAlert and HasPortAgent are plain bools, so an omitted value reads as false, not
        /// unknown.
        /// </summary>
        [DataMember]
        public bool HasPortAlert { get; set; }
        [DataMember]
        public string ToStatus { get; set; }
        [DataMember]
        public bool HasPortAgent { get; set; }
        [DataMember]
        public string PlkIdActivityStatus { get; set; }
        [DataMember]
        public string PlaId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string ActivityStatusName { get; set; }
        /// <summary>
        /// Events names PositionListPreviewEvent in full because the VoyageReporting contracts
        /// namespace is not imported here.
        /// </summary>
        [DataMember]
        public List<EvraTo.Contracts.Custom.VoyageReporting.PositionListPreviewEvent> Events { get; set; }
    }
}
