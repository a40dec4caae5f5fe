/*
 * Request to add products to a purchasing basket for a company and user. The lower-camel-case
 * property names are the serialized names exactly as written.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.Purchasing;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class SaveEntPurchBasketRequest
    {
        [DataMember]
        public string coyId { get; set; }
        [DataMember]
        public string patIdSrc { get; set; }
        /// <summary>
        /// A null list and an empty list are serialized differently.
        /// </summary>
        [DataMember]
        public List<ProductResponse> productsToAdd { get; set; }
        [DataMember]
        public string userId { get; set; }
    }
}
