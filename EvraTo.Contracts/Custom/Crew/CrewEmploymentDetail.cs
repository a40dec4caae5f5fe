/*
 * Data contract gathering one crew member's employment data. It covers client and pool ids,
 * contract status, pay and wage scale, seniority, leave, permanent-employment and service dates,
 * and social-security and tax numbers with their country ids.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewEmploymentDetail
    {
        [DataMember]
        public string BasicPayCurrency { get; set; }
        /// <summary>
        /// BasicSalary is a nullable decimal and its currency comes separately as BasicPayCurrency;
        /// an omitted salary stays null rather than 0.
        /// </summary>
        [DataMember]
        public decimal? BasicSalary { get; set; }
        [DataMember]
        public string ClientId { get; set; }
        /// <summary>
        /// ClientLeaveFilter, LeaveType and SeniorityYear are non-nullable ints, so each reads 0
        /// when not sent.
        /// </summary>
        [DataMember]
        public int ClientLeaveFilter { get; set; }
        [DataMember]
        public string ClientName { get; set; }
        [DataMember]
        public string ClientOwnerPoolId { get; set; }
        [DataMember]
        public string CrewOwnerPoolId { get; set; }
        [DataMember]
        public string ContractId { get; set; }
        [DataMember]
        public string ContractStatusId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        /// <summary>
        /// IsContractActive is nullable, so null is distinct from an inactive contract.
        /// </summary>
        [DataMember]
        public bool? IsContractActive { get; set; }
        [DataMember]
        public DateTime? LeaveStartDate { get; set; }
        [DataMember]
        public int LeaveType { get; set; }
        [DataMember]
        public DateTime? NextSeniorityDate { get; set; }
        [DataMember]
        public string PayscaleWageId { get; set; }
        /// <summary>
        /// Permanent employment and service periods are separate nullable date pairs, with no check
        /// that start comes before end.
        /// </summary>
        [DataMember]
        public DateTime? PermEmploymentEndDate { get; set; }
        [DataMember]
        public DateTime? PermEmploymentStartDate { get; set; }
        [DataMember]
        public string PersonalPayId { get; set; }
        [DataMember]
        public int SeniorityYear { get; set; }
        [DataMember]
        public DateTime? ServiceEndDate { get; set; }
        [DataMember]
        public DateTime? ServiceStartDate { get; set; }
        [DataMember]
        public string SocialSecurityCountryId { get; set; }
        [DataMember]
        public string SocialSecurityNumber { get; set; }
        [DataMember]
        public string TaxCountryId { get; set; }
        [DataMember]
        public string TaxNumber { get; set; }
        /// <summary>
        /// TotalPay is a nullable decimal and TotalPayPeriod a nullable int; the class does not
        /// compute TotalPay from BasicSalary.
        /// </summary>
        [DataMember]
        public decimal? TotalPay { get; set; }
        [DataMember]
        public int? TotalPayPeriod { get; set; }
        [DataMember]
        public string TravelPayDescription { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string WageScaleDescription { get; set; }
    }
}
