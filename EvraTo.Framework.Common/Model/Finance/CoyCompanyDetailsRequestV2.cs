/*
 * One coyId with a list of CoyCompanyDetailsV2 entries; the lowercase property names are also the
 * serialized names.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class CoyCompanyDetailsRequestV2
    {
        [DataMember]
        public List<CoyCompanyDetailsV2> companyDetailsList { get; set; }
        [DataMember]
        public string coyId { get; set; }
    }
}
