/*
 * Summarizes one finance batch: who created it and when, the request date, total and success
 * counts, a commit flag, status and company.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class FinanceBatchResponse
    {
        [DataMember]
        public DateTime? CreatedOn { get; set; }
        [DataMember]
        public DateTime? RequestDate { get; set; }
        /// <summary>
        /// TotalCount and SuccessCount are nullable, and nothing here keeps SuccessCount at or
        /// below TotalCount.
        /// </summary>
        [DataMember]
        public int? TotalCount { get; set; }
        [DataMember]
        public int? SuccessCount { get; set; }
        [DataMember]
        public string BatchProcessId { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public bool? IsCommit { get; set; }
        [DataMember]
        public string BatchStatus { get; set; }
        [DataMember]
        public string CoyId { get; set; }
    }
}
