/*
 * Looks up companies by a list of CoyIds, which a company name can narrow further.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Company.NodeJs
{
    [DataContract]
    public class CompanyDetailsByCoyIdRequestV2
    {
        [DataMember]
        public string CmpName { get; set; }
        [DataMember]
        public List<string> CoyIds { get; set; }
    }
}
