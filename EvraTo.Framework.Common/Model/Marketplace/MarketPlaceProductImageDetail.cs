/*
 * Pairs a nullable image id with its URL, and both names serialize in lower camel case as written.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marketplace
{
    [DataContract]
    public class MarketPlaceProductImageDetail
    {
        [DataMember]
        public int? imageId { get; set; }
        [DataMember]
        public string url { get; set; }
    }
}
