/*
 * Links a product id to its parent product id, both carried as strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class EntityProductResponse
    {
        [DataMember]
        public string ParentProductId { get; set; }
        [DataMember]
        public string ProductId { get; set; }
    }
}
