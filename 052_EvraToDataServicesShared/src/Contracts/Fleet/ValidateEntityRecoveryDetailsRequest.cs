using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Fleet
{
    [DataContract]
    public class ValidateEntityRecoveryDetailsRequest
    {
        [DataMember]
        public List<object> DetailRecoveryRequest { get; set; }
        [DataMember]
        public string HasControlAccountRights { get; set; }
        [DataMember]
        public string HasControlRetEarningsAccountsRights { get; set; }
    }
}
