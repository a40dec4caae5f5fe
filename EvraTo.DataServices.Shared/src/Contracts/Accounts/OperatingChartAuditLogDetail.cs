/*
 * Records one audit log entry for an operating chart: the chart header, the event and its message,
 * who acted and in what role, and when.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class OperatingChartAuditLogDetail
    {
        [DataMember]
        public string ChartHeaderId { get; set; }
        [DataMember]
        public string ActionMessage { get; set; }
        [DataMember]
        public string Event { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public string UpdatorRole { get; set; }
        /// <summary>
        /// The log time is carried twice, as LogDate and as LogDateUTC, and both are nullable and
        /// set independently.
        /// </summary>
        [DataMember]
        public DateTime? LogDate { get; set; }
        [DataMember]
        public DateTime? LogDateUTC { get; set; }

    }
}
