/*
 * Pairs an EntityRechargeRecoveryLinesRequest filter with paging settings, so recharge recovery
 * lines can be fetched one page at a time.
 */
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class EntRechargeRecoveryLinesPagedRequest
    {
        [DataMember]
        public EntityRechargeRecoveryLinesRequest FilterRequest { get; set; }
        [DataMember]
        public PagedRequest PagedRequest { get; set; }
    }
}
