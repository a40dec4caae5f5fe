/*
 * Serializable data contract describing one supplier in the Belvito contracts: its identity,
 * currencies, port, total cost, per-product quotes, and flags for how the supplier is classed. Its
 * members are plain properties with no logic. No member sets Name or Order, so
 * DataContractSerializer writes each member under its property name, in alphabetical order.
 * Renaming a property therefore changes the wire format seen by existing consumers.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.DataServices.Shared.Contracts.Belvito
{
    [DataContract]
    public class BelvitoSupplierDetail
    {
        [DataMember]
        public string SupplierId { get; set; }
        [DataMember]
        public int BelvitoMerchantId { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        [DataMember]
        public string SupplierCurrency { get; set; }
        [DataMember]
        public string BaseCurrency { get; set; }
        [DataMember]
        public int? SupplierRating { get; set; }
        [DataMember]
        public bool? IsCompleteQuote { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public decimal? SupplierLocalCurrencyTotalCost { get; set; }
        /// <summary>
        /// Per-product quotes for this supplier. Nothing here derives
        /// SupplierLocalCurrencyTotalCost from them, so the total is set separately, and the list
        /// may be null.
        /// </summary>
        [DataMember]
        public List<BelvitoProductSupplierQuote> SupplierProductQuote { get; set; }
        [DataMember]
        public string SupplierUOM { get; set; }
        [DataMember]
        public string LeadTime { get; set; }
        [DataMember]
        public string Dimensions { get; set; }
        [DataMember]
        public string Weight { get; set; }
        /// <summary>
        /// Non-nullable flags such as this serialize as false when never set, so unlike IsHazardous
        /// or IsCompleteQuote they cannot express unknown.
        /// </summary>
        [DataMember]
        public bool HasCertificate { get; set; }
        [DataMember]
        public string PackSize { get; set; }
        [DataMember]
        public string ExWorksCountryCode { get; set; }
        [DataMember]
        public string SpareSupplyType { get; set; }
        [DataMember]
        public string QualityStandard { get; set; }
        [DataMember]
        public bool? IsHazardous { get; set; }
        [DataMember]
        public string SparePartTypeName { get; set; }
        [DataMember]
        public string SparePartTypeId { get; set; }
        [DataMember]
        public bool PreferredSupplier { get; set; }
        [DataMember]
        public string PreferredSupplierReason { get; set; }

        /// <summary>
        /// Nullable, so a supplier with no status carries null instead of falling back to the
        /// enum's zero value.
        /// </summary>
        [DataMember]
        public PurchaseOrderStatus? SupplierStatus { get; set; }
        [DataMember]
        public bool IsMarketPlaceSupplier { get; set; }
        [DataMember]
        public bool IsCatalogSupplier { get; set; }
        [DataMember]
        public bool IsDefaultSupplier { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string ExWorksCountry { get; set; }
        [DataMember]
        public int? NumberOfItemsQuoted { get; set; }
    }
}
