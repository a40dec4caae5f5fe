/*
 * Export request for a FromDate to ToDate range over a list of vessel ids; the dates are
 * non-nullable and read DateTime.MinValue when omitted.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class MonthlyPayrollTransactionSummaryExportRequest
    {
        [DataMember]
        public DateTime FromDate { get; set; }
        [DataMember]
        public DateTime ToDate { get; set; }
        [DataMember]
        public List<string> VesselIds { get; set; }
    }
}
