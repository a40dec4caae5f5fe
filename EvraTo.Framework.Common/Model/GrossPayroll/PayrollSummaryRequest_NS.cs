/*
 * Request data contract for a payroll summary over a date range, filtered by client, pay, status,
 * vessel ids and PpcIds.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.GrossPayroll
{
    [DataContract]
    public class PayrollSummaryRequest_NS
    {
        /// <summary>
        /// FromDate and ToDate are non-nullable, so an omitted one becomes DateTime.MinValue. Only
        /// TransactionMonth is nullable.
        /// </summary>
        [DataMember]
        public DateTime FromDate { get; set; }
        [DataMember]
        public List<string> VesselIds { get; set; }
        [DataMember]
        public string ClientId { get; set; }
        [DataMember]
        public string PayId { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public DateTime ToDate { get; set; }
        [DataMember]
        public DateTime? TransactionMonth { get; set; }
        [DataMember]
        public List<string> PpcIds { get; set; }
    }
}
