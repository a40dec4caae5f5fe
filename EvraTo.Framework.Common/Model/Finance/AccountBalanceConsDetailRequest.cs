using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class AccountBalanceConsDetailRequest
    {
        [DataMember]
        public DateTime TransactionFromDate { get; set; }
        [DataMember]
        public PagedRequest PagedRequest { get; set; }
    }
}
