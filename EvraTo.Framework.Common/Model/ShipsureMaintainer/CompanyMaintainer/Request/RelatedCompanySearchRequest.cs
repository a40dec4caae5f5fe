/*
 * Asks for companies related to CompanyId, filtered by company type ids, country and search text,
 * with flags for client-based suppliers and full-text search. CmtIds is null, not empty, when not
 * sent.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request
{
    [DataContract]
    public class RelatedCompanySearchRequest
    {
        [DataMember]
        public List<string> CmtIds { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public bool IsClientBasedSupplier { get; set; }
        [DataMember]
        public string SearchText { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public bool IsFullTextSearch { get; set; }
    }
}
