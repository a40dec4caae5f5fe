/*
 * Bundles a list of invoice approval requests with the applicable rates per accounting company, a
 * pre-coding flag and the user's maximum limits for authorising invoices and credit notes.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.Accounts;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class ApproveInvoicesRequest
    {
        [DataMember]
        public List<InvoiceApprovalRequest> InvoiceRequests { get; set; }
        [DataMember]
        public bool IsPreCodingRequired { get; set; }
        [DataMember]
        public List<AccCompanyApplicableRateRes> AccCompanyApplicableRates { get; set; }
        [DataMember]
        public int UsersMaxLimitForAuthCreditNote { get; set; }
        [DataMember]
        public int UsersMaxLimitForAuthInvoice { get; set; }
    }
}
