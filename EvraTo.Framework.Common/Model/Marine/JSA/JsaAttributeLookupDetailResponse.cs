/*
 * Serializable lookup entry with an id, code, name, description, one extra parameter string and an
 * optional sort order.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.JSA
{
    [DataContract]
    public class JsaAttributeLookupDetailResponse
    {
        [DataMember]
        public string JslId { get; set; }
        [DataMember]
        public string LookupCode { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Param1 { get; set; }
        [DataMember]
        public string Description { get; set; }
        /// <summary>
        /// SortOrder is nullable, so entries can arrive with no order at all.
        /// </summary>
        [DataMember]
        public int? SortOrder { get; set; }
    }
}
