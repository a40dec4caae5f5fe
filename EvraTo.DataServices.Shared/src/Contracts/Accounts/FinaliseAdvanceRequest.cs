/*
 * Carries the figures for finalising an advance for one company and voucher: bank charges, settled
 * amount, exchange difference, both currencies and the finalisation date.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class FinaliseAdvanceRequest
    {
        [DataMember]
        public decimal? BankCharges { get; set; }

        [DataMember]
        public decimal? BankSettledAmount { get; set; }

        [DataMember]
        public string CoyCurrency { get; set; }

        [DataMember]
        public string BankCurrency { get; set; }

        [DataMember]
        public string CoyId { get; set; }

        [DataMember]
        public string Voucher { get; set; }

        [DataMember]
        public decimal? ExchangeDifferenceAmount { get; set; }

        /// <summary>
        /// Not nullable, so if it is omitted it deserializes as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime FinalizeDate { get; set; }
    }
}
