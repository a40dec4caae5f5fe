/*
 * Identifies a bank account by company id and bank account id, with a vetting request id and a
 * VixBankDetailId; all are strings and any may be null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request
{
    [DataContract]
    public class BankAccountRequest
    {
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string BankAccountId { get; set; }
        [DataMember]
        public string VettingRequestId { get; set; }
        [DataMember]
        public string VixBankDetailId { get; set; }
    }
}
