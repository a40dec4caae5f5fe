/*
 * Summary row for one extra crew member: identity, rank and department details, a pay scale item
 * with its value, earnings, deduction and total amounts, day counts and a list of
 * CrewEarningDeductionColumnDetails. Most members are DataMembers serialized per instance. Four
 * pay period members are static and carry no DataMember, so they hold one value shared across the
 * process and never travel with a serialized row.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class ExtraCrewTransactionSummaryResponse
    {
        [DataMember]
        public string PECId { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string CrewStatus { get; set; }
        [DataMember]
        public List<CrewEarningDeductionColumnDetails> CrewTransactionDetails { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
        [DataMember]
        public string NatId { get; set; }
        [DataMember]
        public decimal OTHours { get; set; }
        [DataMember]
        public decimal? ObDays { get; set; }
        /// <summary>
        /// Static and not a DataMember, so assigning it on one row changes it for every instance
        /// and thread, and it is never serialized, so a receiving process sees only its own value.
        /// </summary>
        public static string PayPeriodId { get; set; }
        /// <summary>
        /// The same static sharing applies to the three nullable period dates, which stay null
        /// until assigned.
        /// </summary>
        public static DateTime? PayRollPeriodDate { get; set; }
        public static DateTime? PayRollPeriodEndDate { get; set; }
        public static DateTime? PayRollPeriodStartDate { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public decimal? TravelDays { get; set; }
        [DataMember]
        public string PsnId { get; set; }
        [DataMember]
        public string PsnName { get; set; }
        [DataMember]
        public decimal? PPOValue { get; set; }
        /// <summary>
        /// total, Earnings, Deduction and TotalValue are separate nullable amounts, and nothing in
        /// this type computes one from the others.
        /// </summary>
        [DataMember]
        public decimal? total { get; set; }
        [DataMember]
        public decimal? Earnings { get; set; }
        [DataMember]
        public decimal? Deduction { get; set; }
        [DataMember]
        public decimal? TotalValue { get; set; }
        [DataMember]
        public string Comments { get; set; }
        [DataMember]
        public string CrewPCN { get; set; }
        [DataMember]
        public string CrewEttId { get; set; }
        [DataMember]
        public string PayId { get; set; }
        [DataMember]
        public string PPHId { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public int? RankSequenceNumber { get; set; }
        [DataMember]
        public string RankCategory { get; set; }
        [DataMember]
        public string DepId { get; set; }
        [DataMember]
        public string DepartmentShortCode { get; set; }
        [DataMember]
        public int PsnAttribute { get; set; }
        [DataMember]
        public bool IsExcluded { get; set; }
    }
}
