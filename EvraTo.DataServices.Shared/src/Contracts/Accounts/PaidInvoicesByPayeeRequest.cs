/*
 * Asks for the paid invoices of one accounting company from one payee in one currency between two
 * dates, for a menu item. It carries the same two boolean flags as the pay-run request.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class PaidInvoicesByPayeeRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public UserMenuItem MenuItem { get; set; }
        [DataMember]
        public string PayeeId { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
        /// <summary>
        /// Both dates are non-nullable, so an unset one arrives as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime FromDate { get; set; }
        [DataMember]
        public DateTime ToDate { get; set; }
        [DataMember]
        public bool IsFetchAccounts { get; set; }
        [DataMember]
        public bool IsForEntity { get; set; }
    }
}
