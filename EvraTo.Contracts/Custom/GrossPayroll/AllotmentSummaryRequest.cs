/*
 * Asks for an allotment summary for one client over a date range. Both bounds are non-nullable
 * DateTime values.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class AllotmentSummaryRequest
    {
        [DataMember]
        public string ClientId { get; set; }
        [DataMember]
        public DateTime FromDate { get; set; }
        [DataMember]
        public DateTime ToDate { get; set; }
    }
}
