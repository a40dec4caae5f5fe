/*
 * Summarizes timesheets for one client and status, with a vessel count and three optional due
 * dates, as a serializable contract with no logic.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.ZENNOZA
{
    [DataContract]
    public class TimesheetTrackerVesselSummary
    {
        [DataMember]
        public string CliId { get; set; }
        [DataMember]
        public string ClientDescription { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string TimesheetStatusId { get; set; }
        [DataMember]
        public string TimesheetStatusDescription { get; set; }
        /// <summary>
        /// Non-nullable int, so an absent value deserializes as 0 and cannot be told apart from a
        /// real count of zero.
        /// </summary>
        [DataMember]
        public int VesselCount { get; set; }
        [DataMember]
        public DateTime? SendDueDate { get; set; }
        [DataMember]
        public DateTime? ReceiveDueDate { get; set; }
        [DataMember]
        public DateTime? ApproveDueDate { get; set; }
    }
}
