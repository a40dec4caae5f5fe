/*
 * Row of an asset error listing: the fixed asset header id, account, purchase date, supplier,
 * description, quantity, value and accounting company. The date, quantity and value are nullable,
 * so missing figures arrive as null instead of zero.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class AssetsErrorListingResponse
    {
        [DataMember]
        public string FixedAssetHeaderId { get; set; }
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public DateTime? PurchaseDate { get; set; }
        [DataMember]
        public string Supplier { get; set; }
        [DataMember]
        public string AssetDescription { get; set; }
        [DataMember]
        public int? Quantity { get; set; }
        [DataMember]
        public decimal? Value { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
    }
}
