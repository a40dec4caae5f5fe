/*
 * Carries one quoted item's id, an ex-works value and its unit cost in base and supplier currency;
 * every member can be null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Catalogue
{
    [DataContract]
    public class CatalogItemQuoteDetail
    {
        [DataMember]
        public string CidId { get; set; }
        [DataMember]
        public int? ExWorks { get; set; }
        [DataMember]
        public decimal? BaseCurrencyUnitCost { get; set; }
        [DataMember]
        public decimal? SupplierCurrencyUnitCost { get; set; }
    }
}
