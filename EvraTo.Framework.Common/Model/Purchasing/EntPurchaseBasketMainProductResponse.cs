/*
 * One main product of a purchase basket, given as ProductId, name, maker name, model, class code
 * and position; all are strings that come back null when the service omits them.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class EntPurchaseBasketMainProductResponse
    {
        [DataMember]
        public string ProductId { get; set; }
        [DataMember]
        public string ProductName { get; set; }
        [DataMember]
        public string MakerName { get; set; }
        [DataMember]
        public string Model { get; set; }
        [DataMember]
        public string ProductClassCode { get; set; }
        [DataMember]
        public string ProductPosition { get; set; }
    }
}
