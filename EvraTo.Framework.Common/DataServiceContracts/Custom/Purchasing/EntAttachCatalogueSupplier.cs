/*
 * Mirrors AttachCatalogueSupplier, with EntCatSupplierId in place of CatalogueSupplierId and
 * without PortId. The remaining string identifiers go on the wire under the same property names.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Purchasing
{
    [DataContract]
    public class EntAttachCatalogueSupplier
    {
        [DataMember]
        public string CatalogueId { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
        [DataMember]
        public string EntCatSupplierId { get; set; }
        [DataMember]
        public string PatIdQuality { get; set; }
        [DataMember]
        public string SparePartId { get; set; }
    }
}
