/*
 * Carries an accounting company id, a voucher number and InhIndId as a serializable request; all
 * are strings that are null when absent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Accounts
{
    [DataContract]
    public class InvoiceHdrReq
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string VoucherNumber { get; set; }
        [DataMember]
        public string InhIndId { get; set; }
    }
}
