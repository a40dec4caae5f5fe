/*
 * Despite its singular name, EpbId carries a list of ids, and a null list serializes differently
 * from an empty one.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class DeleteEntPurchaseBasketPartsRequest
    {
        [DataMember]
        public List<string> EpbId { get; set; }
    }
}
