/*
 * One requested quantity of a part: its source, amount, requester, remark and date, with the
 * amount and date nullable.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class RequestedQuantityDetail
    {
        [DataMember]
        public string Source { get; set; }
        [DataMember]
        public int? RequestedQty { get; set; }
        [DataMember]
        public string RequestedBy { get; set; }
        [DataMember]
        public string Remark { get; set; }
        [DataMember]
        public DateTime? RequestedDate { get; set; }
    }
}
