/*
 * Filter for the port planning overview: lists of port, country and alert priority ids, plus a
 * vessel, an identifier, a menu type and a date range.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.Marine.Enumerations;

namespace EvraTo.Contracts.Custom.PortPlanning
{
    [DataContract]
    public class PortPlanningOverviewRequest
    {
        /// <summary>
        /// The three lists have no initializer and are null unless the sender fills them.
        /// </summary>
        [DataMember]
        public List<string> PortId { get; set; }
        [DataMember]
        public List<string> CountryId { get; set; }
        /// <summary>
        /// FromDate and ToDate are not nullable, so a date the sender leaves out arrives as
        /// DateTime.MinValue rather than null.
        /// </summary>
        [DataMember]
        public DateTime FromDate { get; set; }
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string MenuType { get; set; }
        [DataMember]
        public DateTime ToDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public List<string> AlertPriority { get; set; }
    }
}
