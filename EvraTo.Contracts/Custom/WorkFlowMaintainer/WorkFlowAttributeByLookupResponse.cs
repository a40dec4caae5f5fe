/*
 * Returns one workflow attribute found by lookup code. It holds the attribute's names, short code,
 * reference id, parent link in WalIdParent and an optional sort order.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.WorkFlowMaintainer
{
    [DataContract]
    public class WorkFlowAttributeByLookupResponse
    {
        /// <summary>
        /// SortOrder is nullable, and default nullable comparison orders null before any value, so
        /// unsorted items come first unless callers decide otherwise.
        /// </summary>
        [DataMember]
        public decimal? SortOrder { get; set; }
        [DataMember]
        public string AttributeId { get; set; }
        [DataMember]
        public string LookupCode { get; set; }
        [DataMember]
        public string AttributeName { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string ShortCode { get; set; }
        [DataMember]
        public string ReferenceId { get; set; }
        [DataMember]
        public string WalIdParent { get; set; }
    }
}
