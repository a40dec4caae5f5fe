/*
 * Ties a company identifier and description to CenId and PsmId, with two plain bool flags that
 * read false when unset.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PayCenterSignCompanyDetail
    {
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string CenId { get; set; }
        [DataMember]
        public bool PSMActive { get; set; }
        [DataMember]
        public bool PSMDefaultValue { get; set; }
        [DataMember]
        public string PsmId { get; set; }
        [DataMember]
        public string CompanyDescription { get; set; }
    }
}
