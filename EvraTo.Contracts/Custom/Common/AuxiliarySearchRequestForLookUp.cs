/*
 * A lookup search request holding the text, a quick-search flag, a short code and
 * ExcludeDeletedCompanyServices, which is nullable and so can be left unset.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Common
{
    [DataContract]
    public class AuxiliarySearchRequestForLookUp
    {
        [DataMember]
        public string SearchText { get; set; }
        [DataMember]
        public bool IsQuickSearch { get; set; }
        [DataMember]
        public string ShortCode { get; set; }
        [DataMember]
        public bool? ExcludeDeletedCompanyServices { get; set; }
    }
}
