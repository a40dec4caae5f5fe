/*
 * Asks for the account balances of one accounting company of a given entity type between two
 * transaction dates.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class GetAccountBalanceForAccCompanyRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public VesselEntityType CoyType { get; set; }
        /// <summary>
        /// Both dates are value types, so omitted ones arrive as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime TransactionFromDate { get; set; }
        [DataMember]
        public DateTime TransactionToDate { get; set; }
    }
}
