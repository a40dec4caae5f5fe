/*
 * Filters a payroll summary by date window, client, PayId, status and transaction month, taking
 * vessels as a VesselIds list where PayrollSummaryRequest takes one VesselId. Both lists are null
 * unless set.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PayrollSummaryRequest_MV
    {
        [DataMember]
        public DateTime FromDate { get; set; }
        [DataMember]
        public string ClientId { get; set; }
        [DataMember]
        public string PayId { get; set; }
        [DataMember]
        public List<string> PpcIds { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public DateTime ToDate { get; set; }
        [DataMember]
        public DateTime? TransactionMonth { get; set; }
        [DataMember]
        public List<string> VesselIds { get; set; }
    }
}
