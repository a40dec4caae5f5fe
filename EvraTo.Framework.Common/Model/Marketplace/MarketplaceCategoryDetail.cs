/*
 * Carries a single marketplace category identifier as its only serialized member.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marketplace
{
    [DataContract]
    public class MarketplaceCategoryDetail
    {
        [DataMember]
        public string CategoryId { get; set; }
    }
}
