/*
 * Filter contract for incident queries: a start and end date, lists of vessel, type, severity,
 * status and incident identifiers, a free-text search string, a ship reference, a landing page
 * status, a deleted flag and a UserMenuItem from the shared common contracts.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Contracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class IncidentFilter
    {
        [DataMember]
        public UserMenuItem UserMenuItem { get; set; }
        /// <summary>
        /// Both bounds are non-nullable, so a sender that omits one deserializes as
        /// DateTime.MinValue rather than null.
        /// </summary>
        [DataMember]
        public DateTime EndDateTime { get; set; }
        [DataMember]
        public DateTime StartDateTime { get; set; }
        /// <summary>
        /// Any of these lists arrives as null, not as an empty list, when the sender omits it.
        /// </summary>
        [DataMember]
        public List<string> VesselIds { get; set; }
        [DataMember]
        public List<string> IncidentTypes { get; set; }
        [DataMember]
        public List<string> IncidentSeverity { get; set; }
        [DataMember]
        public List<string> IncidentStatus { get; set; }
        [DataMember]
        public bool IncidentDeleted { get; set; }
        [DataMember]
        public string ShipRefno { get; set; }
        [DataMember]
        public List<string> IncidentIds { get; set; }
        [DataMember]
        public string SearchString { get; set; }
        [DataMember]
        public string LandingPageStatus { get; set; }
    }
}
