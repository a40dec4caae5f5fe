/*
 * Request data contract with a quick-search flag, page size and number, a CoyId and a project
 * description. The ints default to 0 and the flag to false when omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.SalesOrder
{
    [DataContract]
    public class EntityProjectLookupSearchRequest
    {
        [DataMember]
        public bool IsQuickSearch { get; set; }
        [DataMember]
        public int PageSize { get; set; }
        [DataMember]
        public int PageNumber { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string ProjectDescription { get; set; }
    }
}
