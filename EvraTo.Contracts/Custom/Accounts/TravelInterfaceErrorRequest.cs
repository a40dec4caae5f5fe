/*
 * Carries the filters for an error lookup: an account, a voucher, and an optional FromDate–ToDate
 * range where either end may be null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class TravelInterfaceErrorRequest
    {
        [DataMember]
        public string Account { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string Voucher { get; set; }
    }
}
