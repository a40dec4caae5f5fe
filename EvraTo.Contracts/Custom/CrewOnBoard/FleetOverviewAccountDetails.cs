/*
 * Describes one onboard account transaction for a fleet overview. It gives the amount in both
 * account and functional currency, with the crew member's name, rank and department.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.CrewOnBoard
{
    [DataContract]
    public class FleetOverviewAccountDetails
    {
        [DataMember]
        public string ObaId { get; set; }
        [DataMember]
        public string OahId { get; set; }
        [DataMember]
        public DateTime? TransactionDate { get; set; }
        [DataMember]
        public string TransactionType { get; set; }
        [DataMember]
        public string TransactionTypeName { get; set; }
        [DataMember]
        public string AccountCurrency { get; set; }
        /// <summary>
        /// Member names, including FuntionalCurrency, are the serialized names, so renaming any of
        /// them changes the contract seen by clients.
        /// </summary>
        [DataMember]
        public string FuntionalCurrency { get; set; }
        /// <summary>
        /// Both amounts are nullable decimals, so either may be absent independently.
        /// </summary>
        [DataMember]
        public decimal? AccountAmount { get; set; }
        [DataMember]
        public decimal? FunctionalAmount { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string DepartmentDescription { get; set; }
        [DataMember]
        public string DepartmentShortCode { get; set; }
    }
}
