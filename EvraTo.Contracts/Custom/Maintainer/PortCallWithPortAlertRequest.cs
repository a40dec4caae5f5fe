/*
 * Request filter for fetching port calls with their port alerts: two boolean switches, a vessel id
 * and an end date.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Maintainer
{
    [DataContract]
    public class PortCallWithPortAlertRequest
    {
        [DataMember]
        public bool HasOnlyPendingAlerts { get; set; }
        [DataMember]
        public bool IsGetAllPortCall { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// ToDate is non-nullable, so an unset value is sent as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime ToDate { get; set; }
    }
}
