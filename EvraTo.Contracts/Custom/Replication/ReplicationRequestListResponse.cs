/*
 * One listed request: its type, final status and message as text, its number, and start and end
 * dates, which are nullable so null means no date.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class ReplicationRequestListResponse
    {
        [DataMember]
        public string RequestType { get; set; }
        [DataMember]
        public string FinalStatus { get; set; }
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public int RequestNo { get; set; }
        [DataMember]
        public DateTime? RequestStartDate { get; set; }
        [DataMember]
        public DateTime? RequestEndDate { get; set; }
    }
}
