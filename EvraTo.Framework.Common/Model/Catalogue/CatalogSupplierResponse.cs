/*
 * Describes one supplier's catalogue offer: rating, lead time, currencies, ex-works country, port
 * and quality, plus a list of per-item quotes.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Common.Model.Catalogue
{
    [DataContract]
    public class CatalogSupplierResponse
    {
        /// <summary>
        /// Nullable enum, so a supplier with no rating serializes as null instead of as the enum's
        /// default member.
        /// </summary>
        [DataMember]
        public SupplierRating? SupplierRating { get; set; }
        /// <summary>
        /// The property has the same name as its element type; each entry pairs an item id with
        /// costs in the base and supplier currencies named below.
        /// </summary>
        [DataMember]
        public List<CatalogItemQuoteDetail> CatalogItemQuoteDetail { get; set; }
        [DataMember]
        public string LeadTime { get; set; }
        [DataMember]
        public string BaseCurrency { get; set; }
        [DataMember]
        public string ExWorksCountry { get; set; }
        [DataMember]
        public string ExWorksCountryCode { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string QualityDescription { get; set; }
        [DataMember]
        public string SupplierCurrency { get; set; }
        [DataMember]
        public string SupplierId { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
    }
}
