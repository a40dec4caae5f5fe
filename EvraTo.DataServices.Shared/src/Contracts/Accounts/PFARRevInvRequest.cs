/*
 * Carries the company, voucher, account and related references for an invoice request, with two
 * filters that narrow it to the current year and to open items.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class PFARRevInvRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        /// <summary>
        /// Both filters default to false when omitted.
        /// </summary>
        [DataMember]
        public bool OnlyCurrentYear { get; set; }

        [DataMember]
        public bool OnlyOpenItems { get; set; }

        [DataMember]
        public string Voucher { get; set; }

        [DataMember]
        public string ChhAccId { get; set; }

        [DataMember]
        public string DloyVoucher { get; set; }

        [DataMember]
        public string GltID { get; set; }
    }
}
