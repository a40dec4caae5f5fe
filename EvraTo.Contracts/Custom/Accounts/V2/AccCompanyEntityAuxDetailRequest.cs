/*
 * Wraps an auxiliary search object from another namespace with a paging flag, which reads as false
 * when it is not supplied.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts.V2
{
    [DataContract]
    public class AccCompanyEntityAuxDetailRequest
    {
        [DataMember]
        public bool IsPagingNotRequire { get; set; }
        [DataMember]
        public EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts.AcccompanyAuxSearch SearchRequest { get; set; }
    }
}
