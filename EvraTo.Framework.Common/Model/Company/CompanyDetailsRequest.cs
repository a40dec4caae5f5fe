/*
 * Requests details for a list of company ids in one call.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Company
{
    [DataContract]
    public class CompanyDetailsRequest
    {
        [DataMember]
        public List<string> CompanyIDs { get; set; }
    }
}
