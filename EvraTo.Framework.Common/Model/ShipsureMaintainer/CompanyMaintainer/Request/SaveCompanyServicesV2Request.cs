/*
 * Sends a company id with its list of CompanyServiceRequest entries. Each entry also carries its
 * own CmpId, which nothing here ties to CompanyId.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request
{
    [DataContract]
    public class SaveCompanyServicesV2Request
    {
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public List<CompanyServiceRequest> CompanyServices { get; set; }
    }
}
