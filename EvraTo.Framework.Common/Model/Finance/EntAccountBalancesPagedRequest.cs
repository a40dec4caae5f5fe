/*
 * Requests one page of account balances for a single accounting company, limited to transactions
 * between TransactionFromDate and TransactionToDate.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class EntAccountBalancesPagedRequest
    {
        [DataMember]
        public PagedRequest PagedRequest { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        /// <summary>
        /// Both dates are non-nullable, so an unset bound is sent as DateTime.MinValue rather than
        /// being left open.
        /// </summary>
        [DataMember]
        public DateTime TransactionFromDate { get; set; }
        [DataMember]
        public DateTime TransactionToDate { get; set; }
    }
}
