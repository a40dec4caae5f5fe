/*
 * Describes one VAT batch: its id, status and company, accounts text, creation date, reporting
 * month, requester, whether a report is available, and a nullable commit flag.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class VatBatchStatusResponse
    {
        [DataMember]
        public string Accounts { get; set; }
        [DataMember]
        public DateTime BatchCreationDate { get; set; }
        [DataMember]
        public string BatchId { get; set; }
        [DataMember]
        public string BatchStatus { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public bool? IsCommit { get; set; }
        [DataMember]
        public bool IsReportAvailable { get; set; }
        /// <summary>
        /// A full DateTime; nothing here forces it to the first day of a month.
        /// </summary>
        [DataMember]
        public DateTime ReportingMonth { get; set; }
        [DataMember]
        public string RequestedBy { get; set; }
    }
}
