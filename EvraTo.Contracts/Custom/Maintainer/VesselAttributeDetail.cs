/*
 * Carries one vessel attribute: lookup code, name, id, an optional sort order and a row
 * identifier.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Maintainer
{
    [DataContract]
    public class VesselAttributeDetail
    {
        [DataMember]
        public string VlkLookupCode { get; set; }
        [DataMember]
        public string VlkName { get; set; }
        /// <summary>
        /// SortOrder is nullable, so code that orders attributes by it has to place null entries
        /// itself.
        /// </summary>
        [DataMember]
        public int? SortOrder { get; set; }
        [DataMember]
        public string VlkId { get; set; }
        [DataMember]
        public string RowIdentifier { get; set; }
    }
}
