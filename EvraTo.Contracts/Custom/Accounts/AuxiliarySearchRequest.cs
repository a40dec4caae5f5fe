/*
 * Search criteria for auxiliaries in an accounting company, given either as one AccountId or as a
 * list of account codes. It also carries customer and VesselAuxCompanyId filters.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class AuxiliarySearchRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public string CustomerCompanyId { get; set; }
        [DataMember]
        public string VesselAuxCompanyId { get; set; }
        [DataMember]
        public List<string> MultipleAccountCodes { get; set; }
        [DataMember]
        public string CustomerAccountingCompanyId { get; set; }
    }
}
