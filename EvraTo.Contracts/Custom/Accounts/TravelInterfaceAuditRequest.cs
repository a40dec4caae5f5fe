/*
 * Carries the filters for a travel interface audit lookup: a company id, a voucher, an account
 * code and an optional invoice date range.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class TravelInterfaceAuditRequest
    {
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string Voucher { get; set; }
        /// <summary>
        /// InvStartDate and InvEndDate are nullable, so either end of the range can be left unset
        /// and arrive as null rather than DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? InvStartDate { get; set; }
        [DataMember]
        public DateTime? InvEndDate { get; set; }
        [DataMember]
        public string AccountCode { get; set; }
    }
}
