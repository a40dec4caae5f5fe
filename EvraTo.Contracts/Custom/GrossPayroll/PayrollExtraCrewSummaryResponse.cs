/*
 * Returns one summary row per extra crew entry: the crew member's identity, rank, department and
 * nationality, day and overtime counts, and money totals for earnings, deductions, expenses,
 * contributions and balances. The type only transports values; nothing here computes FinalBalance
 * from the other amounts, so any relation between them is for the producer to keep.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PayrollExtraCrewSummaryResponse
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public DateTime? DOB { get; set; }
        [DataMember]
        public string PecId { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string MiddleName { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        /// <summary>
        /// RankSequenceNumber is nullable, so code that sorts by rank must decide where rows with
        /// no sequence number go.
        /// </summary>
        [DataMember]
        public int? RankSequenceNumber { get; set; }
        [DataMember]
        public string RankCategory { get; set; }
        [DataMember]
        public string DepId { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
        [DataMember]
        public string DepartmentShortCode { get; set; }
        [DataMember]
        public string NatId { get; set; }
        [DataMember]
        public int? CountDays { get; set; }
        [DataMember]
        public string PaymentStatusId { get; set; }
        /// <summary>
        /// All money fields are nullable decimals; a null means no value was supplied and stays
        /// distinct from 0.
        /// </summary>
        [DataMember]
        public decimal? Earnings { get; set; }
        [DataMember]
        public decimal? Deduction { get; set; }
        [DataMember]
        public decimal? Expenses { get; set; }
        [DataMember]
        public decimal? Contribution { get; set; }
        [DataMember]
        public decimal? PreviousBalance { get; set; }
        [DataMember]
        public decimal? FinalBalance { get; set; }
        [DataMember]
        public decimal? OnboardDays { get; set; }
        [DataMember]
        public decimal? TravelDays { get; set; }
        [DataMember]
        public decimal? OvertimeHours { get; set; }
        [DataMember]
        public string CrewEttId { get; set; }
        [DataMember]
        public string PayEttId { get; set; }
        /// <summary>
        /// IsExcluded and SerialNumber are non-nullable, so an unset row reads as not excluded with
        /// serial number 0.
        /// </summary>
        [DataMember]
        public bool IsExcluded { get; set; }
        [DataMember]
        public string CrewPCN { get; set; }
        [DataMember]
        public string PPHId { get; set; }
        [DataMember]
        public int SerialNumber { get; set; }
    }
}
