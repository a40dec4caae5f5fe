/*
 * Carries CmpId and CopCreditDays; the credit days may be null when not set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class CompanyPaymentEntityDetail
    {
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public int? CopCreditDays { get; set; }
    }
}
