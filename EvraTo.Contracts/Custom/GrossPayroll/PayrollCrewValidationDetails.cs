/*
 * Describes one crew member's row in a payroll validation result: vessel and pay identifiers, crew
 * name, rank, department and service dates, and counts of validation checks, errors and warnings.
 * It has no behaviour, so every value is whatever the code that builds the response puts in.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PayrollCrewValidationDetails
    {
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VeselName { get; set; }
        [DataMember]
        public string PayId { get; set; }
        [DataMember]
        public string PPCID { get; set; }
        [DataMember]
        public string CrwId { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public string CcdId { get; set; }
        [DataMember]
        public bool IsApproved { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        /// <summary>
        /// SignOnDate and SignOffDate are non-nullable, so a row without a real date carries
        /// DateTime.MinValue rather than null, unlike FDS and LDS below.
        /// </summary>
        [DataMember]
        public DateTime SignOnDate { get; set; }
        [DataMember]
        public DateTime SignOffDate { get; set; }
        [DataMember]
        public string Nationality { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string Department { get; set; }
        [DataMember]
        public DateTime? FDS { get; set; }
        [DataMember]
        public DateTime? LDS { get; set; }
        /// <summary>
        /// OnboardDays is a nullable decimal, so it can hold part days and can also be absent.
        /// </summary>
        [DataMember]
        public decimal? OnboardDays { get; set; }
        [DataMember]
        public string PvlIds { get; set; }
        [DataMember]
        public string CrewStatus { get; set; }
        /// <summary>
        /// The three counts are plain ints with no link enforced between them; an unset count reads
        /// as 0.
        /// </summary>
        [DataMember]
        public int ValidationCheckCount { get; set; }
        [DataMember]
        public int ErrorCount { get; set; }
        [DataMember]
        public int WarningCount { get; set; }
        [DataMember]
        public string AdditionalInfo { get; set; }
        [DataMember]
        public string MovementTypeId { get; set; }
        [DataMember]
        public string MovementTypeDescription { get; set; }
    }
}
