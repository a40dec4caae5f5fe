/*
 * Carries a company identifier, order number, remaining order balance and currency identifier as a
 * serializable data contract; OrderBalance is not nullable, so it defaults to zero.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class PurchaseOrderAccrual
    {
        [DataMember]
        public string CompanyId { get; set; }

        [DataMember]
        public string OrderNo { get; set; }

        [DataMember]
        public decimal OrderBalance { get; set; }

        [DataMember]
        public string CurrencyId { get; set; }
    }
}
