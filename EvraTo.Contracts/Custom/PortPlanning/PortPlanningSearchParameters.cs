/*
 * Holds the filter state of a port-planning search: country and vessel-tree selections, a date
 * range, alert priorities and a high-alert flag. PortPlanningSearchTemplate stores one of these
 * under a template name.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Contracts.Custom.PortPlanning
{
    [DataContract]
    public class PortPlanningSearchParameters
    {
        [DataMember]
        public List<CountryList> TemplateCountryObject { get; set; }
        [DataMember]
        public string MenuType { get; set; }
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselTreeText { get; set; }
        /// <summary>
        /// Nullable, so a client can send no value at all, which stays distinct from false.
        /// </summary>
        [DataMember]
        public bool? HasHighPortAlerts { get; set; }
        /// <summary>
        /// Unlike HasHighPortAlerts, both dates are non-nullable and fall back to DateTime.MinValue
        /// when absent.
        /// </summary>
        [DataMember]
        public DateTime FromDate { get; set; }
        [DataMember]
        public DateTime ToDate { get; set; }
        [DataMember]
        public List<string> AlertPriority { get; set; }
        [DataMember]
        public List<UserMenuItem> VesselTreeObject { get; set; }
        [DataMember]
        public bool IsContinueWithoutUpate { get; set; }
    }
}
