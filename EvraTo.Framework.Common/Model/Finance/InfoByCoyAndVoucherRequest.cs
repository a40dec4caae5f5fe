using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class InfoByCoyAndVoucherRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public int? VoucherNumber { get; set; }
    }
}
