/*
 * Requests a report for a list of client ids over a date range, with a PDF format flag.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PayrollClientReportRequest
    {
        [DataMember]
        public List<string> ClientIdList { get; set; }
        /// <summary>
        /// FromDate and ToDate are non-nullable, and nothing here checks their order.
        /// </summary>
        [DataMember]
        public DateTime FromDate { get; set; }
        [DataMember]
        public bool IsPdfFormat { get; set; }
        [DataMember]
        public DateTime ToDate { get; set; }
    }
}
