/*
 * A client's full payroll setup in one contract. It holds names and ids for the client, company,
 * accounting company and chart header, plus currency, pay frequency, start and end dates,
 * templates, and a long run of behaviour flags, limits and due days. It also carries the client's
 * accumulator mappings, pay scale items, movements and configurable statuses as lists of the
 * detail types defined alongside it. Most settings are nullable, so unset differs from false or
 * zero. A later block of flags and OBSubmissionDay are plain values that read false or 0 when
 * absent.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class ClientSetUpDetail
    {
        [DataMember]
        public string ClientIdentifier { get; set; }
        /// <summary>
        /// Accumulator mappings for the client. An absent list deserializes as null, so a reader
        /// cannot count on getting an empty list.
        /// </summary>
        [DataMember]
        public List<ClientAccumulatorMappingDetail> AccumulatorList { get; set; }
        [DataMember]
        public string AccountingCompanyName { get; set; }
        [DataMember]
        public string ChartHeaderDescription { get; set; }
        [DataMember]
        public string ClientName { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        /// <summary>
        /// The nullable flags in this type are three-state: true, false or not set.
        /// </summary>
        [DataMember]
        public bool? ContractDatesLock { get; set; }
        [DataMember]
        public int? ContractDaysDIFF { get; set; }
        [DataMember]
        public bool? CrewChangeInOffice { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public string FrequencyDescription { get; set; }
        /// <summary>
        /// IsActive is a plain bool, unlike the nullable flags around it, so an absent value reads
        /// false.
        /// </summary>
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public bool? IsMutipleVessel { get; set; }
        [DataMember]
        public bool? IsVesselOnboard { get; set; }
        [DataMember]
        public int? MaxTravelDays { get; set; }
        [DataMember]
        public string PayPeriodClosureBehaviour { get; set; }
        [DataMember]
        public string PayslipFormat { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public string FrequencyIdentifier { get; set; }
        [DataMember]
        public string ActivityScheduleTemplateId { get; set; }
        [DataMember]
        public string PortageTemplateId { get; set; }
        [DataMember]
        public string AllotmentFileOption { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string ChartHeaderId { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public bool? IntegrateToAccount { get; set; }
        [DataMember]
        public bool? IsSendToSeaFerar { get; set; }
        [DataMember]
        public bool? IsSendToVesselMaster { get; set; }
        [DataMember]
        public string TravelPayId { get; set; }
        [DataMember]
        public bool? IsPFApplicable { get; set; }
        [DataMember]
        public decimal? MaxPFContribution { get; set; }
        [DataMember]
        public bool? IsPaymentExcluded { get; set; }
        [DataMember]
        public bool? IsCliTimesheet { get; set; }
        [DataMember]
        public bool? IsCliEarningDeduction { get; set; }
        /// <summary>
        /// The send, receive and approve due days are nullable ints, and nothing in this type
        /// limits them to a range.
        /// </summary>
        [DataMember]
        public int? CliSendDueDay { get; set; }
        [DataMember]
        public int? CliReceiveDueDay { get; set; }
        [DataMember]
        public int? CliApproveDueDay { get; set; }
        [DataMember]
        public bool? AllowPartDays { get; set; }
        [DataMember]
        public bool? IsExcludeTravelDays { get; set; }
        [DataMember]
        public bool? IncludeOBandTransit { get; set; }
        [DataMember]
        public bool? AllowPreProcessEstimations { get; set; }
        [DataMember]
        public bool? IsFdsRequired { get; set; }
        [DataMember]
        public bool? IsSignOnSignOffDateVisible { get; set; }
        [DataMember]
        public bool? CanSplitPortageByCategory { get; set; }
        [DataMember]
        public bool? IncludeExtraCrewInPortage { get; set; }
        [DataMember]
        public bool? IncludeExtraCrewInSummaryReport { get; set; }
        [DataMember]
        public int? MaxOverTimeHours { get; set; }
        /// <summary>
        /// Non-nullable, so an unsent value reads 0 rather than null.
        /// </summary>
        [DataMember]
        public int OBSubmissionDay { get; set; }
        /// <summary>
        /// This flag and the ones after it, through IsLeisure, are plain bools that read false when
        /// absent.
        /// </summary>
        [DataMember]
        public bool EnableSeniorityRate { get; set; }
        [DataMember]
        public bool ImportOTHoursTA { get; set; }
        [DataMember]
        public bool IncludeAllCrew { get; set; }
        [DataMember]
        public bool EnableVesselEmail { get; set; }
        [DataMember]
        public bool CheckPreviousMonthPosted { get; set; }
        [DataMember]
        public bool RestrictOverdueContracts { get; set; }
        [DataMember]
        public bool IsImportExpenses { get; set; }
        [DataMember]
        public bool IsApplyCertificatePayments { get; set; }
        [DataMember]
        public bool IsLeisure { get; set; }
        /// <summary>
        /// Related detail lists, each of which may be null when not sent.
        /// </summary>
        [DataMember]
        public List<ClientPayScaleItemDetail> ClientPayScaleItems { get; set; }
        [DataMember]
        public List<ClientMovementDetail> ClientMovementsDetail { get; set; }
        [DataMember]
        public List<ClientExcludedStatusMappings> ClientConfigurableStatuses { get; set; }
        [DataMember]
        public string VesselMasterEmail { get; set; }
    }
}
