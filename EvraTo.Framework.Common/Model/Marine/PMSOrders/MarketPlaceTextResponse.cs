/*
 * Holds a VlkId and its VlkDescription as a two-string serializable response row.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.PMSOrders
{
    [DataContract]
    public class MarketPlaceTextResponse
    {
        [DataMember]
        public string VlkDescription { get; set; }
        [DataMember]
        public string VlkId { get; set; }
    }
}
