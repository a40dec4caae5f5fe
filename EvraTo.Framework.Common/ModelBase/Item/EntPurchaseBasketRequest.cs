/*
 * Serializable request for the purchase basket entries of the listed components under one CoyId.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.ModelBase.Item
{
    [DataContract]
    public class EntPurchaseBasketRequest
    {
        [DataMember]
        public List<string> ComponentIds { get; set; }
        [DataMember]
        public string CoyId { get; set; }
    }
}
