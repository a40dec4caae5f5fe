/*
 * Carries the CoyId and InvoiceId of an approve request, plus a flag for whether the accounting
 * company rate applies.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Accounts
{
    [DataContract]
    public class AccountDetailsForApproveRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string InvoiceId { get; set; }
        [DataMember]
        public bool IsAccountingCompanyRateApplicable { get; set; }
    }
}
