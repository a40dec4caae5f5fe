/*
 * Asks for the paid invoices of one accounting company by pay run number and paid date, for a menu
 * item, with the flags IsFetchAccounts and IsForEntity.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class PaidInvoicesByPayRunNoRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public UserMenuItem MenuItem { get; set; }
        [DataMember]
        public string PayRunNo { get; set; }
        [DataMember]
        public DateTime PaidDate { get; set; }
        /// <summary>
        /// Both flags are plain bools and are false when not sent.
        /// </summary>
        [DataMember]
        public bool IsFetchAccounts { get; set; }
        [DataMember]
        public bool IsForEntity { get; set; }
    }
}
