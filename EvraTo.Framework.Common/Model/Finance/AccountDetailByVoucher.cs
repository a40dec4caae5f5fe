/*
 * Serializable account line for a voucher: account id, currency id, a nullable base amount, a
 * description and a separate text field.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class AccountDetailByVoucher
    {
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
        [DataMember]
        public decimal? BaseAmount { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string Text { get; set; }
    }
}
