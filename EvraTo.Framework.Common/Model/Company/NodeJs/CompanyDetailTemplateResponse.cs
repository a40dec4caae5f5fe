/*
 * Returns a company id with its tag and identifier key-value lists; the lower-case names are the
 * serialized member names.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Company.NodeJs
{
    [DataContract]
    public class CompanyDetailTemplateResponse
    {
        [DataMember]
        public int? companyId { get; set; }
        [DataMember]
        public List<CompanyKeyValue> tags { get; set; }
        [DataMember]
        public List<CompanyKeyValue> identifiers { get; set; }
    }
}
