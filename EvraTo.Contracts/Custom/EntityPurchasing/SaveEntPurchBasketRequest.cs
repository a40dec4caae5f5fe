using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class SaveEntPurchBasketRequest
    {
        [DataMember]
        public string coyId { get; set; }
        [DataMember]
        public string patIdSrc { get; set; }
        [DataMember]
        public List<object> productsToAdd { get; set; }
        [DataMember]
        public string userId { get; set; }
    }
}
