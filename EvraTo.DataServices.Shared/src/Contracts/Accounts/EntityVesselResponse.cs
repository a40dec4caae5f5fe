/*
 * Returns a company name, accounting office, company id and auxiliary code as four serialized
 * strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class EntityVesselResponse
    {
        [DataMember]
        public string CmpName { get; set; }
        [DataMember]
        public string AccOffice { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string AuxiliaryCode { get; set; }
    }
}
