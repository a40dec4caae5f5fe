/*
 * Searches task batches for an accounting company and an optional request id within an optional
 * date range; either date may be null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class TaskBatchSearchRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string TaskBatchRequestId { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
    }
}
