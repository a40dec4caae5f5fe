/*
 * Carries a quick-search flag, a search text and a short code as a serializable request; the flag
 * defaults to false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Accounts
{
    [DataContract]
    public class GetCrewRankListForAuxRequest
    {
        [DataMember]
        public bool IsQuickSearch { get; set; }
        [DataMember]
        public string SearchText { get; set; }
        [DataMember]
        public string ShortCode { get; set; }
    }
}
