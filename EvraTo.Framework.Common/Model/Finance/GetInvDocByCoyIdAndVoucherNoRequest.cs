/*
 * Fetches an invoice document by accounting company and voucher number.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class GetInvDocByCoyIdAndVoucherNoRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string VoucherNo { get; set; }
    }
}
