/*
 * Returns one crew member's service validation result: identity, rank and vessel, service status
 * and dates, payroll and expected pay days, pay ratio and overlap permission, and the list of
 * ServiceValidationError entries found.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class ServiceValidationResponse
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public DateTime? EmploymentStartDate { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string StsId { get; set; }
        [DataMember]
        public string StsDescription { get; set; }
        [DataMember]
        public DateTime? ServiceStartDate { get; set; }
        [DataMember]
        public DateTime? ServiceEndDate { get; set; }
        [DataMember]
        public string NationalityId { get; set; }
        [DataMember]
        public string PcnId { get; set; }
        /// <summary>
        /// PayrollPaydays and ExpectedPaydays are non-nullable decimals, so both read 0 when unset
        /// and can hold part days.
        /// </summary>
        [DataMember]
        public decimal PayrollPaydays { get; set; }
        [DataMember]
        public decimal ExpectedPaydays { get; set; }
        [DataMember]
        public int RankSequenceNumber { get; set; }
        [DataMember]
        public bool IsOfficer { get; set; }
        [DataMember]
        public decimal PayRatio { get; set; }
        [DataMember]
        public bool PermitOverlap { get; set; }
        [DataMember]
        public decimal ServiceDays { get; set; }
        [DataMember]
        public bool IsSummary { get; set; }
        /// <summary>
        /// ValidationErrors has no initializer, so a response built without errors holds null
        /// rather than an empty list; check for null before counting.
        /// </summary>
        [DataMember]
        public List<ServiceValidationError> ValidationErrors { get; set; }
    }
}
