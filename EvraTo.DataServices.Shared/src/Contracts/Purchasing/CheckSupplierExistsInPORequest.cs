/*
 * Names an order by number and accounting company, plus the supplier, currency and port to check
 * against it. All six members are strings, so any member a sender omits arrives as null.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class CheckSupplierExistsInPORequest
    {
        [DataMember]
        public string POOrderNo { get; set; }
        [DataMember]
        public string POAccountingCompanyId { get; set; }
        [DataMember]
        public string SupplierId { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string SkipResponseSupplierId { get; set; }
    }
}
