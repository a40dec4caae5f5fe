/*
 * Holds per-voucher posting outcomes and a batch summary of them. PostingResult names a voucher
 * with its header, its document and its validation errors. AccountsPayablePostingSummary gathers
 * the failed results together with three flags about the run.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class PostingResult
    {
        [DataMember]
        public string VoucherNumber { get; set; }

        [DataMember]
        public List<string> ValidationErrors { get; set; }

        [DataMember]
        public string InvoiceDocumentId { get; set; }

        [DataMember]
        public string InvoiceHeaderId { get; set; }
    }

    [DataContract]
    public class AccountsPayablePostingSummary
    {
        [DataMember]
        public bool IsConcurrentProcessError { get; set; }

        [DataMember]
        public bool IsPostingDateBeforeCutOff { get; set; }

        [DataMember]
        public bool IsAgentPostingDateBeforeCutOff { get; set; }

        /// <summary>
        /// Each entry is a PostingResult for a voucher that failed, and the list may be null.
        /// </summary>
        [DataMember]
        public List<PostingResult> FailedVouchers { get; set; }
    }
}
