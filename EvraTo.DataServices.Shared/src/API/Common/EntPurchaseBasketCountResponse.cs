/*
 * Returns one purchase basket count, an int that is 0 when unset.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.API.Common
{
    [DataContract]
    public class EntPurchaseBasketCountResponse
    {
        [DataMember]
        public int PurchaseBasketCount { get; set; }
    }
}
