/*
 * Serializable request for the account balances of a company over a transaction date range, with
 * the IsFetchSingleCoy flag and optional paging settings.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class AccountBalanceConsDetailRequest
    {
        /// <summary>
        /// Leaves every member at its default: both DateTime members are DateTime.MinValue and
        /// PagedRequest is null.
        /// </summary>
        public AccountBalanceConsDetailRequest()
        {
        }

        /// <summary>
        /// Sets every member except PagedRequest, which stays null until it is assigned separately.
        /// </summary>
        public AccountBalanceConsDetailRequest(string coyId, DateTime transactionFromDate, DateTime transactionToDate, bool isFetchSingleCoy)
        {
            CoyId = coyId;
            TransactionFromDate = transactionFromDate;
            TransactionToDate = transactionToDate;
            IsFetchSingleCoy = isFetchSingleCoy;
        }

        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public bool IsFetchSingleCoy { get; set; }
        [DataMember]
        public DateTime TransactionToDate { get; set; }
        [DataMember]
        public DateTime TransactionFromDate { get; set; }
        [DataMember]
        public PagedRequest PagedRequest { get; set; }
    }
}
