/*
 * Carries the identifiers and dates for posting an invoice: the company, the voucher, a second
 * voucher reference, a GltID value, an origin, and the state change and posting dates, each date
 * nullable.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{

   
    public class PFARPostInvRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string Voucher { get; set; }
        [DataMember]
        public string DloyVoucher { get; set; }

        [DataMember]
        public string GltID { get; set; }
        [DataMember]
        public string Origin{ get; set; }
        [DataMember]
        public DateTime? DateStateChange { get; set; }

        [DataMember]
        public DateTime? DatePost { get; set; }

    }
}
