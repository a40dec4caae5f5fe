/*
 * Request naming a date window, a vessel id and a PosId for a port-planning report.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PortPlanning
{
    [DataContract]
    public class PortPlanningReportRequest
    {
        /// <summary>
        /// Both dates are non-nullable, so an omitted one arrives as DateTime.MinValue, and nothing
        /// here checks that DateFrom precedes DateTo.
        /// </summary>
        [DataMember]
        public DateTime DateFrom { get; set; }
        [DataMember]
        public DateTime DateTo { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string PosId { get; set; }
    }
}
