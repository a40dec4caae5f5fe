/*
 * Serializable ATC code search that takes a single code or a list of codes, a type and a country
 * id, plus flags for active-only results and full-text search.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class AtcCodeSearchReq
    {
        [DataMember]
        public List<string> ATCCodes { get; set; }
        [DataMember]
        public bool IsActiveOnly { get; set; }
        [DataMember]
        public string ATCCode { get; set; }
        [DataMember]
        public string ATCType { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public bool IsFullTextSearch { get; set; }
    }
}
