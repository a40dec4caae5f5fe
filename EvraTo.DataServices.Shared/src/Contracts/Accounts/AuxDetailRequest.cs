/*
 * Asks for auxiliary detail of one account in one company over a date range. It adds the auxiliary
 * kind as an enum, a vessel flag and the financial year start date.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class AuxDetailRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public Auxiliary AuxType { get; set; }
        /// <summary>
        /// DateFrom, DateTo and FinancialStartDate are non-nullable DateTime values. An omitted
        /// date arrives as DateTime.MinValue rather than null.
        /// </summary>
        [DataMember]
        public DateTime DateFrom { get; set; }
        [DataMember]
        public DateTime DateTo { get; set; }
        [DataMember]
        public bool IsVessel { get; set; }
        [DataMember]
        public DateTime FinancialStartDate { get; set; }
    }
}
