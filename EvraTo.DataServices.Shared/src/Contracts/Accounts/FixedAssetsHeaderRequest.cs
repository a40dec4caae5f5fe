/*
 * Filter for fixed asset headers by account, chart description, voucher, supplier and asset
 * description, with a minimum net book value and a credit-note exclusion flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class FixedAssetsHeaderRequest
    {
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public string ChartDescription { get; set; }
        [DataMember]
        public string Voucher { get; set; }
        [DataMember]
        public string Supplier { get; set; }
        [DataMember]
        public string AssetsDescription { get; set; }
        /// <summary>
        /// MinNetBookValue is non-nullable, so a caller that leaves it unset sends 0 instead of no
        /// value.
        /// </summary>
        [DataMember]
        public decimal MinNetBookValue { get; set; }
        [DataMember]
        public bool ExcludeMappedToCreditNote { get; set; }
    }
}
