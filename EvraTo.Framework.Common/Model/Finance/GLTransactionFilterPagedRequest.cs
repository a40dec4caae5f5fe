/*
 * Combines a paging request with a ledger transaction filter so both travel in one contract;
 * either member may be null.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class GLTransactionFilterPagedRequest
    {
        [DataMember]
        public PagedRequest PagedRequest { get; set; }
        [DataMember]
        public GLTransactionFilter FilterRequest { get; set; }
    }
}
