/*
 * Request identifying an electronic payment by accounting company, pay run number and
 * InhKidNumber.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class ElectronicPaymentRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string InhKidNumber { get; set; }
        [DataMember]
        public string PayRunNumber { get; set; }
    }
}
