/*
 * Asks for voyage balances of one company and account between a start date and an end date.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class VoyageBalanceRequest
    {
        [DataMember]
        public string CoyId { get; set; }

        /// <summary>
        /// Non-nullable, so an omitted date arrives as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime StartDate { get; set; }

        [DataMember]
        public DateTime EndDate { get; set; }

        [DataMember]
        public string AccountId { get; set; }
    }
}
