/*
 * Returns one crew member's earnings and deductions summary as a data contract. It carries
 * identity, rank and department fields, a set of nullable amount fields, sign-on and sign-off
 * dates, day and hour figures, and a list of OBColumnDetail entries for further columns.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.CrewOnBoard;

namespace EvraTo.DataServices.Shared.EvraToServiceClasses
{
    [DataContract]
    public class OBCrewEarningDeductionSummaryResponse
    {
        [DataMember]
        public string OahId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string ObaId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string MiddleName { get; set; }
        [DataMember]
        public string Surname { get; set; }
        [DataMember]
        public string RnkId { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string DepId { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
        [DataMember]
        public string DepartmentShortCode { get; set; }
        /// <summary>
        /// The amount fields are nullable decimals, so null means no value was supplied. Summing
        /// them needs null handling, because in C# 10 + null gives null.
        /// </summary>
        [DataMember]
        public decimal? AdminLaundryAmount { get; set; }
        [DataMember]
        public decimal? HoldCleaningAmount { get; set; }
        [DataMember]
        public decimal? FixedAllotmentAmount { get; set; }
        [DataMember]
        public decimal? ExtraAllotmentAmount { get; set; }
        [DataMember]
        public decimal? SlopChestAmount { get; set; }
        [DataMember]
        public decimal? MailTelecomAmount { get; set; }
        [DataMember]
        public decimal? CashAdvanceAmount { get; set; }
        [DataMember]
        public int? SasId { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public DateTime? SignOnDate { get; set; }
        [DataMember]
        public DateTime? SignOffDate { get; set; }
        [DataMember]
        public decimal? OverTimeHrs { get; set; }
        [DataMember]
        public decimal? TravelDays { get; set; }
        [DataMember]
        public string StsId { get; set; }
        [DataMember]
        public decimal? OnboardDays { get; set; }
        [DataMember]
        public string PsnId { get; set; }
        [DataMember]
        public decimal? StaticValue { get; set; }
        [DataMember]
        public int? MaxTravelDays { get; set; }
        [DataMember]
        public decimal? PFPercentage { get; set; }
        [DataMember]
        public decimal? RollOverBalance { get; set; }
        /// <summary>
        /// Not nullable, unlike every other number here, so an omitted value deserializes as 0.
        /// </summary>
        [DataMember]
        public int RankSequenceNumber { get; set; }
        /// <summary>
        /// Null when omitted, so check it before iterating.
        /// </summary>
        [DataMember]
        public List<OBColumnDetail> ColumnDetail { get; set; }
    }
}
