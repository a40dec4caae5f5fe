/*
 * Searches companies by type ids and company ids, with four Fetch flags. The flags are
 * non-nullable, so omitted ones arrive as false, while omitted lists arrive as null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request
{
    [DataContract]
    public class MultiCompanySearchRequest
    {
        [DataMember]
        public List<string> CompanyTypeIds { get; set; }
        [DataMember]
        public bool FetchAPValid { get; set; }
        [DataMember]
        public bool FetchOnlyActivatedAccountingCompanies { get; set; }
        [DataMember]
        public bool FetchActiveCompServType { get; set; }
        [DataMember]
        public bool FetchDefaultCredit { get; set; }
        [DataMember]
        public List<string> CompanyIds { get; set; }
    }
}
