/*
 * Header fields for a port call event: activity and event names, port name and country code, and a
 * from and to date range in which either end may be null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class PortCallEventHeaderDetail
    {
        [DataMember]
        public string ActivityName { get; set; }
        [DataMember]
        public string EventName { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public string PortCountryCode { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
    }
}
