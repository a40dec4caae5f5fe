/*
 * Holds the same ordering fields as HOBDescDetail without AttributeDesc, and serves as the list
 * item type in HOBDescOrderRequest.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class HOBDescOrderDetails
    {
        [DataMember]
        public int HdoDescBitVal { get; set; }
        [DataMember]
        public string HdoId { get; set; }
        [DataMember]
        public int? HdoSortOrder { get; set; }
    }
}
