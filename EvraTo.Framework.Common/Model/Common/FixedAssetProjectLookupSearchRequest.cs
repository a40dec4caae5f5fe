/*
 * Searches projects for a company by text and short code; IsQuickSearch is a plain flag that
 * defaults to false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Common
{
    [DataContract]
    public class FixedAssetProjectLookupSearchRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public bool IsQuickSearch { get; set; }
        [DataMember]
        public string SearchText { get; set; }
        [DataMember]
        public string ShortCode { get; set; }
    }
}
