/*
 * Passes detail rows for validation together with two rights flags from the caller. Both flags are
 * false when omitted, and the rows are typed only as object.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Fleet
{
    [DataContract]
    public class ValidateEntityRecoveryDetailsRequest
    {
        [DataMember]
        public IEnumerable<object> DetailRecoveryRequest { get; set; }
        [DataMember]
        public bool HasControlAccountRights { get; set; }
        [DataMember]
        public bool HasControlRetEarningsAccountsRights { get; set; }
    }
}
