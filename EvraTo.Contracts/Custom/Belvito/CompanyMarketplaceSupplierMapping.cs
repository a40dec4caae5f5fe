/*
 * Maps a company, by CmpId and CompanyName, to a marketplace merchant id, with a soft-delete flag
 * and update stamps.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Belvito
{
    [DataContract]
    public class CompanyMarketplaceSupplierMapping
    {
        [DataMember]
        public string CamId { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string MarketplaceMerchantId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        /// <summary>
        /// Non-nullable, so a missing value deserializes as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime UpdatedOn { get; set; }
    }
}
