using System.Collections.Generic;
using System.Runtime.Serialization;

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
        public List<object> AccCompanyApplicableRates { get; set; }
        [DataMember]
        public int UsersMaxLimitForAuthCreditNote { get; set; }
        [DataMember]
        public int UsersMaxLimitForAuthInvoice { get; set; }
    }
}
