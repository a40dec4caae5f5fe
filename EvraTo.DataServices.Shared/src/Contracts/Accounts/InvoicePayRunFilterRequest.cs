/*
 * Asks for the pay runs of one accounting company within a date range, for a given menu item and
 * search text.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class InvoicePayRunFilterRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public UserMenuItem MenuItem { get; set; }
        [DataMember]
        public DateTime FromDate { get; set; }
        /// <summary>
        /// Both dates are non-nullable, so an unset one arrives as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime ToDate { get; set; }
        [DataMember]
        public string SearchText { get; set; }
    }
}
