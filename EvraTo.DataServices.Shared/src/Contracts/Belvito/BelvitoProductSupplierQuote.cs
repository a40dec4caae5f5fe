/*
 * Serializable data contract holding one product's supplier quote. Unit costs are given in base
 * currency and in supplier-local currency, and both are nullable so a missing price stays distinct
 * from zero; it also carries the lead time and catalog item.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Belvito
{
    [DataContract]
    public class BelvitoProductSupplierQuote
    {
        [DataMember]
        public string VivId { get; set; }
        [DataMember]
        public int BelvitoProductId { get; set; }
        [DataMember]
        public decimal? BaseCurrencyUnitCost { get; set; }
        [DataMember]
        public decimal? SupplierLocalCurrencyUnitCost { get; set; }
        [DataMember]
        public string LeadTime { get; set; }
        [DataMember]
        public string CatalogItemId { get; set; }
    }
}
