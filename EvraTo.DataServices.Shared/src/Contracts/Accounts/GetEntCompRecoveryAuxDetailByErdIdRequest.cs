/*
 * Request whose only data member is a single ErdId.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class GetEntCompRecoveryAuxDetailByErdIdRequest
    {
        [DataMember]
        public string ErdId { get; set; }
    }
}
