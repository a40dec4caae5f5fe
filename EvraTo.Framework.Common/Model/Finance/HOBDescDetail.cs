/*
 * Description ordering entry with attribute text, a sort order, a bit value and an HdoId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class HOBDescDetail
    {
        /// <summary>
        /// A null sort order is distinct from 0, and this type gives no position for it.
        /// </summary>
        [DataMember]
        public int? HdoSortOrder { get; set; }
        [DataMember]
        public string AttributeDesc { get; set; }
        [DataMember]
        public int HdoDescBitVal { get; set; }
        [DataMember]
        public string HdoId { get; set; }
    }
}
