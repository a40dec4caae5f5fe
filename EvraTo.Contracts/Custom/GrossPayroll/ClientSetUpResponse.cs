/*
 * Describes one client set-up as returned to callers: accounting company, currency, frequency,
 * vessel and payslip settings, plus a group of boolean switches. DataContractSerializer writes
 * each [DataMember] member under its property name, so renaming a member changes its name on the
 * wire. Nullable members can come back as null, while plain bool and int members default to false
 * and 0.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class ClientSetUpResponse
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string AccountingCompanyName { get; set; }
        [DataMember]
        public string ClientName { get; set; }
        [DataMember]
        public string VesselCurrencyId { get; set; }
        [DataMember]
        public string FrequencyDescription { get; set; }
        /// <summary>
        /// Nullable flags like this one have three states: null when not supplied, true or false
        /// otherwise. The plain bool members further down cannot express the unset case.
        /// </summary>
        [DataMember]
        public bool? IsVesselOnboard { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string ClientIdentifier { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public bool? IsTimesheetApplicable { get; set; }
        [DataMember]
        public string VesselIdentifier { get; set; }
        [DataMember]
        public bool IsMultiVessel { get; set; }
        [DataMember]
        public int? MaxTravelDays { get; set; }
        [DataMember]
        public string FrequencyIdentifier { get; set; }
        /// <summary>
        /// A numeric option code paired with AllotmentFileOptionDescription below. This class does
        /// not hold the mapping from number to text.
        /// </summary>
        [DataMember]
        public int? AllotmentFileOption { get; set; }
        [DataMember]
        public bool AllowPreProcessEstimates { get; set; }
        [DataMember]
        public string ChartHeaderIdentifier { get; set; }
        [DataMember]
        public bool? ClientIsFirstSetupTemplate { get; set; }
        [DataMember]
        public bool? EditInitial { get; set; }
        [DataMember]
        public string AllotmentFileOptionDescription { get; set; }
        [DataMember]
        public bool? IsPensionFundApplicable { get; set; }
        [DataMember]
        public bool IsVesselITF { get; set; }
        [DataMember]
        public decimal? PensionFundMaxContribution { get; set; }
        [DataMember]
        public bool RestrictOverdueContracts { get; set; }
        [DataMember]
        public bool CheckPreviousMonthPosted { get; set; }
        [DataMember]
        public DateTime? ClientEndDate { get; set; }
        /// <summary>
        /// Static and without [DataMember], so it is not part of the serialized contract. It holds
        /// one value shared by every instance in the process, not one per client set-up.
        /// </summary>
        public static string ClientId { get; set; }
        [DataMember]
        public DateTime? ClientStartDate { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public bool EnableSeniorityRate { get; set; }
        [DataMember]
        public bool ImportOTHoursTA { get; set; }
        [DataMember]
        public bool IsPreviousMonthPosted { get; set; }
        [DataMember]
        public string VesselManagmentId { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public int? PayslipFormat { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
        [DataMember]
        public string CurrencyDescription { get; set; }
        [DataMember]
        public string PayslipReportFileName { get; set; }
        [DataMember]
        public DateTime? LastPostedPeriod { get; set; }
        [DataMember]
        public string OwnerPoolId { get; set; }
        /// <summary>
        /// A plain int, so a response built without setting it reports 0 mapped vessels.
        /// </summary>
        [DataMember]
        public int MappedVesselCount { get; set; }
        [DataMember]
        public bool IncludeAllCrew { get; set; }
        [DataMember]
        public bool EnableVesselEmail { get; set; }
        [DataMember]
        public bool CanUserAddMultipleVessel { get; set; }
        [DataMember]
        public bool IsAllowMultiVesselProcessing { get; set; }
    }
}
