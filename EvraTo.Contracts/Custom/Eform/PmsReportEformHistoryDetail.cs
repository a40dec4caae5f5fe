/*
 * Holds one form history entry with its EfhId, vessel id, nullable completion date, EtpId, status
 * id, PwhId and work order id. FormData carries the form content as a single string.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Eform
{
    [DataContract]
    public class PmsReportEformHistoryDetail
    {
        [DataMember]
        public string EfhId { get; set; }
        [DataMember]
        public string FormData { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public DateTime? DateCompleted { get; set; }
        [DataMember]
        public string EtpId { get; set; }
        [DataMember]
        public string MlaIdStatus { get; set; }
        [DataMember]
        public string PwhId { get; set; }
        [DataMember]
        public string WorkOrderId { get; set; }
    }
}
