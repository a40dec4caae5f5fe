/*
 * Describes one crew row with an exclusion flag, name, rank, department, vessel and status fields,
 * service dates, a value, and several bool flags. As a data contract, each DataMember is
 * serialized under its property name.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PayrollCrewIncludeExcludeDetail
    {
        /// <summary>
        /// IsExcluded is a plain bool, so a row reads as not excluded (false) unless it is set.
        /// </summary>
        [DataMember]
        public bool IsExcluded { get; set; }
        [DataMember]
        public string PpcId { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string CrewStatus { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public string NatId { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string CrwId { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
        [DataMember]
        public string DepartmentShortCode { get; set; }
        [DataMember]
        public string StsId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string CrewStatusDescription { get; set; }
        [DataMember]
        public string CcdId { get; set; }
        /// <summary>
        /// The set start, end and paid-up-to dates are nullable and may be null.
        /// </summary>
        [DataMember]
        public DateTime? SetStartDate { get; set; }
        [DataMember]
        public DateTime? SetEndDate { get; set; }
        [DataMember]
        public decimal? PpiValue { get; set; }
        [DataMember]
        public DateTime? SetPaidUpToDate { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public bool IsLeaver { get; set; }
        [DataMember]
        public bool IsCrewEnabled { get; set; }
        /// <summary>
        /// IsPaidUpToDateNull is a separate flag; nothing here derives it from SetPaidUpToDate, so
        /// the two can disagree if the producer sets only one.
        /// </summary>
        [DataMember]
        public bool IsPaidUpToDateNull { get; set; }
        /// <summary>
        /// This is non-nullable, so it is DateTime.MinValue when unset.
        /// </summary>
        [DataMember]
        public DateTime PayPeriodStartDate { get; set; }
    }
}
