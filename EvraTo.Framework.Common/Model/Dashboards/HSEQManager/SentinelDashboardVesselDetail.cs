/*
 * Describes one vessel on the dashboard: its fleet, its total model value with a color, whether it
 * is new to management, and its drydock period and port.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.HSEQManager
{
    [DataContract]
    public class SentinelDashboardVesselDetail
    {
        [DataMember]
        public DateTime? DrydockPeriodEndDate { get; set; }
        [DataMember]
        public DateTime? DrydockPeriodStartDate { get; set; }
        /// <summary>
        /// A plain bool, while NewToManagement is nullable. A drydock alert therefore reads false
        /// when absent, but a missing NewToManagement value stays null.
        /// </summary>
        [DataMember]
        public bool DrydockPortAlertAdded { get; set; }
        [DataMember]
        public string DrydockPortCountryCode { get; set; }
        [DataMember]
        public string DrydockPortName { get; set; }
        [DataMember]
        public string FleetId { get; set; }
        [DataMember]
        public string FleetName { get; set; }
        [DataMember]
        public bool? NewToManagement { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public decimal? VesselModelTotalValue { get; set; }
        [DataMember]
        public string VesselModelTotalValueColor { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
