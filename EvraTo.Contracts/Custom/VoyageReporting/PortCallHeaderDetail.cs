/*
 * Header contract for a port call. It holds nullable event, noon-report and ROB dates, the vessel
 * id, the berth, the latest noon report id, and two bool flags about noon reports.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class PortCallHeaderDetail
    {
        [DataMember]
        public DateTime? EOSP { get; set; }
        [DataMember]
        public DateTime? EventDateForValidation { get; set; }
        [DataMember]
        public DateTime? FaopDate { get; set; }
        [DataMember]
        public DateTime? LastUpdatedDate { get; set; }
        [DataMember]
        public DateTime? LatestNoonReportDate { get; set; }
        [DataMember]
        public DateTime? LatestRobEventDate { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string Berth { get; set; }
        [DataMember]
        public string LatestNoonReportId { get; set; }
        [DataMember]
        public DateTime? NextNoonReportDate { get; set; }
        /// <summary>
        /// Both flags are non-nullable bools, so an unset header sends false for each instead of
        /// leaving it absent.
        /// </summary>
        [DataMember]
        public bool IsNoonReportMandatory { get; set; }
        [DataMember]
        public bool MakeNoonDateEditable { get; set; }
    }
}
