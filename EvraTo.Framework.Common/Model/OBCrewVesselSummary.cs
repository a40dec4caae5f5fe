/*
 * Summarizes one vessel in a single data contract. It covers identity and type, flag country,
 * tonnage, managing offices and people, client and account company, pay settings, and account and
 * earning-deduction status. Several values arrive as an id and a description in separate members,
 * such as VesselTypeId with VesselType. Non-nullable members read as false or 0 when omitted,
 * while nullable members stay null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model
{
    [DataContract]
    public class OBCrewVesselSummary
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string InternationalMaritimeOrganizationNumber { get; set; }
        [DataMember]
        public string VesselType { get; set; }
        [DataMember]
        public string VesselTypeId { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public string CountryName { get; set; }
        /// <summary>
        /// The two tonnage values have different types: deadweight is an int? and gross tonnage a
        /// float?. Either can be null, and each converts on its own.
        /// </summary>
        [DataMember]
        public int? VesselDeadWeightTonnage { get; set; }
        [DataMember]
        public float? GrossTon { get; set; }
        [DataMember]
        public string ManagementOfficeType { get; set; }
        [DataMember]
        public int? NumberOfCrewOnBoard { get; set; }
        /// <summary>
        /// This holds a full nullable DateTime, so a caller that wants the year reads its Year
        /// property after checking for null.
        /// </summary>
        [DataMember]
        public DateTime? VesselBuildYear { get; set; }
        [DataMember]
        public string FleetPersonnelManager { get; set; }
        [DataMember]
        public string TechnicalOfficeName { get; set; }
        [DataMember]
        public string CrewingOfficeName { get; set; }
        [DataMember]
        public string VesselClientName { get; set; }
        [DataMember]
        public string VesselSuperintendent { get; set; }
        [DataMember]
        public string VesselCrewManager { get; set; }
        /// <summary>
        /// This is non-nullable, so an omitted value reads as false. IsVesselOnboard differs: it
        /// can be null.
        /// </summary>
        [DataMember]
        public bool IsAlcoholProhibited { get; set; }
        [DataMember]
        public string WageGroupTypeId { get; set; }
        [DataMember]
        public string ClientId { get; set; }
        [DataMember]
        public string AccountCompanyId { get; set; }
        [DataMember]
        public string AccountCompanyName { get; set; }
        [DataMember]
        public string PayFrequency { get; set; }
        [DataMember]
        public string PayFrequencyId { get; set; }
        /// <summary>
        /// This is non-nullable and reads as 0 when omitted, while PayDays is an int? that can stay
        /// null.
        /// </summary>
        [DataMember]
        public int PayFrequencyDays { get; set; }
        [DataMember]
        public string ClientCurrency { get; set; }
        [DataMember]
        public bool? IsVesselOnboard { get; set; }
        [DataMember]
        public string PayrollStatus { get; set; }
        [DataMember]
        public int? PayDays { get; set; }
        [DataMember]
        public string PayId { get; set; }
        [DataMember]
        public string VesGenType { get; set; }
        /// <summary>
        /// This is also a plain int, so a 0 here can be either a zero that was sent or a missing
        /// value.
        /// </summary>
        [DataMember]
        public int OBSubmissionDay { get; set; }
        [DataMember]
        public string OnboardPeriodHeaderId { get; set; }
        [DataMember]
        public string AccountStatusId { get; set; }
        [DataMember]
        public string AccountStatusDescription { get; set; }
        [DataMember]
        public string EarningDeductionStatusId { get; set; }
        [DataMember]
        public string EarningDeductionStatusDescription { get; set; }
        [DataMember]
        public string VesselMasterForeName { get; set; }
        [DataMember]
        public string VesselMasterLastName { get; set; }
    }
}
