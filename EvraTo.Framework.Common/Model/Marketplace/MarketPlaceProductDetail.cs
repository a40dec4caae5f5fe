/*
 * Describes one marketplace product: its names and codes, units of measure, ending price, offer
 * count and product id. The members are written in lower camel case, and [DataMember] serializes
 * them under those exact names. Renaming them to Pascal case would therefore change the contract.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marketplace
{
    [DataContract]
    public class MarketPlaceProductDetail
    {
        [DataMember]
        public string availability { get; set; }
        [DataMember]
        public string drawingPosition { get; set; }
        [DataMember]
        public decimal? endingPrice { get; set; }
        [DataMember]
        public string gtin { get; set; }
        [DataMember]
        public string impa { get; set; }
        [DataMember]
        public string mtmlUOM { get; set; }
        [DataMember]
        public string name { get; set; }
        [DataMember]
        public int? offersCount { get; set; }
        [DataMember]
        public int? productId { get; set; }
        [DataMember]
        public string productReferenceNo { get; set; }
        [DataMember]
        public string uom { get; set; }
    }
}
