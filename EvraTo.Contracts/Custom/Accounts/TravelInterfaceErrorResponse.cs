/*
 * Describes one error row: the account, date and voucher it concerns, its row id, and nullable
 * amended and status codes.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class TravelInterfaceErrorResponse
    {
        /// <summary>
        /// Amended and Status are int?, so a payload without them yields null rather than 0.
        /// </summary>
        [DataMember]
        public int? Amended { get; set; }
        [DataMember]
        public string ErrorAccount { get; set; }
        [DataMember]
        public DateTime? ErrorDate { get; set; }
        [DataMember]
        public string ErrorVoucher { get; set; }
        [DataMember]
        public string RowId { get; set; }
        [DataMember]
        public int? Status { get; set; }
    }
}
