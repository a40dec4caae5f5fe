/*
 * Request holding three separate id lists, each null until a caller assigns it, since nothing here
 * initializes them.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.CommonServices
{
    [DataContract]
    public class RechargeRecoveryDocumentRequest
    {
        [DataMember]
        public List<string> GLRecoveryIds { get; set; }
        [DataMember]
        public List<string> RechargeIds { get; set; }
        [DataMember]
        public List<string> RecoveryIds { get; set; }
    }
}
