/*
 * Filters vessel cash account mappings by account types, a CoyId and a list of OtaIds; both lists
 * stay null unless assigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CommonDTO
{
    [DataContract]
    public class VesselCashAccountMappingRequest
    {
        [DataMember]
        public List<string> AccountType { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public List<string> OtaIds { get; set; }
    }
}
