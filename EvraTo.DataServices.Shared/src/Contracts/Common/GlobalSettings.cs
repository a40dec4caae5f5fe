/*
 * A serializable data contract that carries a large set of named configuration values (flags,
 * limits, thresholds, texts, addresses and amounts) as one object between the two sides of a
 * DataContractSerializer-based boundary. There is no behaviour here: every value is a public field
 * or auto-property marked with DataMember, so the serializer writes and reads each one by its
 * member name. A value missing from the incoming data is left at its type default (false, 0, null,
 * or DateTime.MinValue). The class checks no relation between any two values. The trailing
 * dictionary carries further string pairs alongside the typed members.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    /// <summary>
    /// No Name or Namespace is given, so the contract name is the class name and the contract
    /// namespace comes from the CLR namespace. Renaming the class or moving it to another namespace
    /// changes what the other side must match.
    /// </summary>
    [DataContract]
    public class GlobalSettings
    {
        /// <summary>
        /// Every DataMember in this class omits Name, Order and IsRequired. So the wire name is the
        /// member name, DataContractSerializer writes members in alphabetical order rather than the
        /// order declared here, and a member absent from the input is not an error: it keeps its
        /// default. Renaming any member therefore breaks exchange with a peer that still uses the
        /// old name.
        /// </summary>
        [DataMember]
        public string PrchB2BUrl;
        [DataMember]
        public bool IsCurrencyApprovalAvailable;
        [DataMember]
        public bool IsVesselLedgerApprovalAvailable;
        [DataMember]
        public bool IsEntityLedgerApprovalAvailable;
        [DataMember]
        public bool IsVesselAccountRecoveryAvailable;
        [DataMember]
        public bool IsVesselAccountRechargeAvailable;
        [DataMember]
        public bool IsVesselControllerCombined;
        [DataMember]
        public bool IsEntityControllerCombined;
        /// <summary>
        /// An int member absent from the input arrives as 0. A reader cannot tell "sent as 0" from
        /// "not sent".
        /// </summary>
        [DataMember]
        public int AccountPayableOverdueThreshold;
        [DataMember]
        public bool IsLedgerExcelUploadAvailable;
        [DataMember]
        public bool PurchasingVesselNotification;
        [DataMember]
        public bool IsInvoiceDocumentMandatory;
        /// <summary>
        /// Held as decimal, which stores base-10 values exactly. For example, 0.1 + 0.2 gives
        /// exactly 0.3 here, unlike the double members further down.
        /// </summary>
        [DataMember]
        public decimal FreightLimit;
        [DataMember]
        public decimal ComparatorLimit;
        /// <summary>
        /// Five independent ints. Nothing in this class orders them or requires, for example,
        /// PrchAuthLimit1 to be below PrchAuthLimit2; each is set and serialized on its own.
        /// </summary>
        [DataMember]
        public int PrchAuthLimit1;
        [DataMember]
        public int PrchAuthLimit2;
        [DataMember]
        public int PrchAuthLimit3;
        [DataMember]
        public int PrchAuthLimit4;
        [DataMember]
        public int PrchAuthLimit5;
        [DataMember]
        public bool PrchRFQAttachment;
        /// <summary>
        /// Both members are plain values filled by whoever builds the object; the class does not
        /// set them when other members change.
        /// </summary>
        [DataMember]
        public string UpdatedBy;
        /// <summary>
        /// A non-nullable DateTime, so an absent value becomes DateTime.MinValue rather than null.
        /// Code that needs an "unset" state has to test for that value.
        /// </summary>
        [DataMember]
        public DateTime UpdatedOn;
        [DataMember]
        public bool AccountsBccEmailEnabled;
        [DataMember]
        public int CrewPlanOverlapDaysLimit;
        /// <summary>
        /// Whole numbers only. A value such as 2.5 cannot be carried, and a fractional result
        /// assigned here must be rounded or truncated first.
        /// </summary>
        [DataMember]
        public int InvoiceBankChargesOverAmountReceivedPercent;
        [DataMember]
        public int InvoiceExchangeDiffOverAmountReceivedPercent;
        [DataMember]
        public int ComparatorAgedLimit;
        [DataMember]
        public string VMSURL;
        /// <summary>
        /// This string and the others sharing its prefix are independent members. Each may be null
        /// when absent, and nothing here requires them to be sent together.
        /// </summary>
        [DataMember]
        public string SFUserName;
        [DataMember]
        public string SFPassword;
        [DataMember]
        public string SFSecurityToken;
        [DataMember]
        public string SFConsumerKey;
        [DataMember]
        public string SFConsumerSecret;
        [DataMember]
        public string SFTokenURL;
        [DataMember]
        public int DMWorkOrderRescheduleMaxLimit;
        [DataMember]
        public int DMWorkOrderRescheduleMaxIntervalValueMonths;
        [DataMember]
        public int CrewSearchMaxResultCount;
        [DataMember]
        public bool IsAllowMultiVesselProcessing;
        [DataMember]
        public string VWayURL;
        /// <summary>
        /// From here on the members are auto-properties rather than fields. DataContractSerializer
        /// treats both the same because each carries DataMember. Reflection through
        /// Type.GetProperties, and property-based data binding, see only these members and miss the
        /// public fields above.
        /// </summary>
        [DataMember]
        public int PMWORescheduleMaxIntervalValueMonths { get; set; }
        [DataMember]
        public int PMWORescheduleMaxLimit { get; set; }
        [DataMember]
        public int PMWOReopenInDays { get; set; }
        [DataMember]
        public int SWOScheduleMaxIntervalValueMonths { get; set; }
        [DataMember]
        public int SWORescheduleMaxIntervalValueMonth { get; set; }
        /// <summary>
        /// This group of five RWD timeline ints holds unrelated values as far as this class goes. A
        /// month, week, counter or day limit is not derived from another, and they are not checked
        /// against each other.
        /// </summary>
        [DataMember]
        public int RWDTimelineChangeMaxIntervalValueMonths { get; set; }
        [DataMember]
        public int RWDTimelineChangeMaxIntervalValueWeeks { get; set; }
        [DataMember]
        public int RWDTimelineChangeMaxIntervalValueCounter { get; set; }
        [DataMember]
        public int RWDTimelineChangeGreaterThanMaxIntervalValueDays { get; set; }
        [DataMember]
        public int RWDTimelineChangeLessThanMaxIntervalValueDays { get; set; }
        [DataMember]
        public int ENVRecordLockPeriod { get; set; }
        [DataMember]
        public string DefectFormName { get; set; }
        [DataMember]
        public int MaxRotationMonth { get; set; }
        [DataMember]
        public int MaxCertificateEditDays { get; set; }
        [DataMember]
        public string DamagePrefix { get; set; }
        [DataMember]
        public string GuaranteePrefix { get; set; }
        [DataMember]
        public int DMWorkOrderRescheduleMinIntervalValueWeeks { get; set; }
        [DataMember]
        public int PositionListDateRangeForReceiptOfOrder { get; set; }
        [DataMember]
        public int PositionListDateRangeForOrderReq { get; set; }
        /// <summary>
        /// Held as text. Any numeric ordering of versions needs parsing first: ordinal string
        /// comparison puts "10.0" before "9.0" because '1' sorts before '9'.
        /// </summary>
        [DataMember]
        public string ReleaseVersion { get; set; }
        [DataMember]
        public string AssistanceDetails { get; set; }
        [DataMember]
        public string UserGuideLink { get; set; }
        [DataMember]
        public string BudgetDefaultChartHeaderId { get; set; }
        [DataMember]
        public bool BudgetIsUseDefaultChartHeaderId { get; set; }

        [DataMember]
        public string VesselUserDefaultPassword { get; set; }

        [DataMember]
        public string VMSCargoURL { get; set; }

        [DataMember]
        public string VMSLeisureURL { get; set; }

        [DataMember]
        public string LatestVesselReleaseVersion { get; set; }

        [DataMember]
        public int AccVesselTransactionThresholdDays { get; set; }

        [DataMember]
        public int AccEntityTransactionThresholdDays { get; set; }

        [DataMember]
        public bool AccEntityRecharges { get; set; }

        [DataMember]
        public bool AccEntityRecoveries { get; set; }

        [DataMember]
        public string EGroupINVCurrRestriction { get; set; }
        [DataMember]
        public bool IsWeekendAllowed { get; set; }
        /// <summary>
        /// A decimal, so a size such as 2.5 is kept exactly. The unit is not stated by the type.
        /// </summary>
        [DataMember]
        public decimal CrewMergeDocMaxSizeLimit { get; set; }

        [DataMember]
        public string CrewSupplyOfficeLabel { get; set; }

        [DataMember]
        public string CrewCoordinationOfficeLabel { get; set; }
        [DataMember]
        public bool PreviewContractTemplateSignature { get; set; }

        [DataMember]
        public int CounterWorkOrderRescheduleMaxLimit { get; set; }

        /// <summary>
        /// Nullable&lt;bool&gt; has three states. An absent member deserializes to null, which is
        /// distinct from an explicit false, so readers must check HasValue before using Value or
        /// Value throws.
        /// </summary>
        [DataMember]
        public Nullable<bool> FetchPlanningSearchFromSp { get; set; }

        [DataMember]
        public int PlannedForMaxLimit { get; set; }

        [DataMember]
        public int CalendarWOPlannedForMaxDays { get; set; }

        [DataMember]
        public int CounterWOPlannedForMaxDays { get; set; }
        [DataMember]
        public string CounterWORescheduleInstructions { get; set; }
        [DataMember]
        public string CalendarWORescheduleInstructions { get; set; }

        [DataMember]
        public string CrewSupplyType { get; set; }

        [DataMember]
        public string WorkAndRestLRApprovalMessage { get; set; }

        [DataMember]
        public int PurchSplitOrderBySupplier { get; set; }

        [DataMember]
        public int PMCalendarMaxRescheduleInterval { get; set; }

        [DataMember]
        public int AllowedFutureManualPaymentDateInDays { get; set; }

        [DataMember]
        public int PMRescheduleWorkOrderMaxDays { get; set; }

        /// <summary>
        /// Unlike UpdatedOn and VesselManagementDate, this date can be null. An absent value
        /// therefore reads as null, not DateTime.MinValue.
        /// </summary>
        [DataMember]
        public Nullable<DateTime> CrewOptimiserReloadAndRerunConfigDisableDate { get; set; }

        [DataMember]
        public int CrewOverlapGracePeriod { get; set; }

        [DataMember]
        public int ScanPcTimeSpan { get; set; }

        [DataMember]
        public string AutoPCScanMessage { get; set; }

        [DataMember]
        public string OperationRiskAnalyzerDocumentFile { get; set; }

        [DataMember]
        public string SFSalesforceLinkURL { get; set; }

        [DataMember]
        public string PolicyAssignmentEmailUrl { get; set; }

        /// <summary>
        /// This string and the length below are separate members. The class does not check that the
        /// length is positive or that the string is non-empty.
        /// </summary>
        [DataMember]
        public string PolicyAssignmentAccessCodeCharacters { get; set; }

        [DataMember]
        public int PolicyAssignmentAccessCodeLength { get; set; }

        [DataMember]
        public int OptimiserCalculateVesselTypeExpForLastXMonths { get; set; }

        [DataMember]
        public string CrewPayrollBucketAWSAccessKey { get; set; }

        [DataMember]
        public string CrewPayrollBucketAWSSecretKey { get; set; }

        [DataMember]
        public string FinanceVSIEmailBody { get; set; }

        [DataMember]
        public string FinanceVSIEmailSubject { get; set; }

        [DataMember]
        public string PCAgeOverdueMessage { get; set; }

        [DataMember]
        public string PCAgeDueMessage { get; set; }

        [DataMember]
        public int PCMaxAgeLimit { get; set; }

        [DataMember]
        public int PCMinAgeLimit { get; set; }

        [DataMember]
        public Nullable<bool> FetchRelieverReportFromSp { get; set; }

        [DataMember]
        public int CrewGanttViewVesselLimit { get; set; }

        [DataMember]
        public int CrewGanttViewRankLimit { get; set; }

        /// <summary>
        /// A long, so values above int.MaxValue (2,147,483,647) fit. For example, 3,000,000,000 is
        /// representable here but not in the neighbouring int members.
        /// </summary>
        [DataMember]
        public long VesselImageMaxSize { get; set; }

        [DataMember]
        public string InspectionImageDownloadForRptTempPath { get; set; }

        [DataMember]
        public int CrewRecruitementDefaultSubStatus { get; set; }

        /// <summary>
        /// The four CrewGanttView from/to ints are set independently. The class keeps no rule such
        /// as "from is not above to", or that the lower range sits below the higher range.
        /// </summary>
        [DataMember]
        public int CrewGanttViewLowerLimitFrom { get; set; }

        [DataMember]
        public int CrewGanttViewLowerLimitTo { get; set; }

        [DataMember]
        public int CrewGanttViewHigherLimitFrom { get; set; }

        [DataMember]
        public int CrewGanttViewHigherLimitTo { get; set; }

        [DataMember]
        public int PlanRelieverSearchMaxResultCount { get; set; }

        [DataMember]
        public string VNetCorrectiveActionPlansUrl { get; set; }

        [DataMember]
        public string VNetCustomerDashboardUrl { get; set; }

        [DataMember]
        public string VNetFleetPerformanceInstructionUrl { get; set; }

        /// <summary>
        /// A double, so decimal fractions are approximated in binary. 0.1 is not stored exactly,
        /// which matters if it is compared for equality with a value computed elsewhere.
        /// </summary>
        [DataMember]
        public double DefaultAttachmentMaxSize { get; set; }

        [DataMember]
        public string CrewDefaultContractType { get; set; }

        [DataMember]
        public int VIRExecutiveSummaryMinLength { get; set; }

        [DataMember]
        public string AllomentIBANValidationMessage { get; set; }

        /// <summary>
        /// Held only as pattern text. Nothing here compiles or validates it, so a malformed pattern
        /// surfaces only when some reader passes it to Regex, which then throws ArgumentException.
        /// </summary>
        [DataMember]
        public string AllomentIBANValidationRegex { get; set; }

        [DataMember]
        public int PCAuditDateLimitInMonth { get; set; }

        [DataMember]
        public int PortAlertAcknowledgeValidity { get; set; }

        [DataMember]
        public int PendingAcknowledgementMaxInDays { get; set; }

        [DataMember]
        public int CrewHoursOutsidePeriodAllowedInDays { get; set; }

        [DataMember]
        public string DebriefingTrainingDateRange { get; set; }

        [DataMember]
        public string CrewJoinedCompanyInstruction { get; set; }

        [DataMember]
        public string CrewOwnerStartInstruction { get; set; }

        [DataMember]
        public string CrewRankSeniorityInstruction { get; set; }

        /// <summary>
        /// Both optimiser times are strings, not TimeSpan or DateTime. No parsing or format check
        /// happens in this class.
        /// </summary>
        [DataMember]
        public string OptimiserLockingTime { get; set; }

        [DataMember]
        public string OptimiserUnderReviewTime { get; set; }

        [DataMember]
        public string PayrollResetCrewWarning { get; set; }

        [DataMember]
        public int ContractWageStartThreshold { get; set; }

        [DataMember]
        public int PRLAllowanceTrackerVesselCount { get; set; }

        [DataMember]
        public string PayrollResetPayPeriodWarning { get; set; }

        [DataMember]
        public int CrewLineupFileNameMaxLength { get; set; }

        [DataMember]
        public string CrewComplianceEffectiveNotes { get; set; }

        [DataMember]
        public string FleetPerformanceInstructionsDocumentFile { get; set; }

        /// <summary>
        /// The entity comparator and freight limits mirror ComparatorLimit and FreightLimit above
        /// as separate members. Setting one pair does not change the other.
        /// </summary>
        [DataMember]
        public decimal EntityComparatorLimit { get; set; }

        [DataMember]
        public int EntityComparatorAged { get; set; }

        [DataMember]
        public decimal EntityFreightLimit { get; set; }

        [DataMember]
        public int PreviouslyOnboardCrewRangeYears { get; set; }

        /// <summary>
        /// A decimal, so a rate such as 3.6725 keeps all four places exactly through serialization.
        /// </summary>
        [DataMember]
        public decimal ZennozaUsdToAedExchangeRate { get; set; }

        [DataMember]
        public string SeafarerNotificationEndPoint { get; set; }

        [DataMember]
        public int PlanningManagerSignoffRecordsDays { get; set; }

        [DataMember]
        public int TorvalixSummaryApprovedLimitDays { get; set; }

        [DataMember]
        public int TorvalixSummaryRejectedLimitdDays { get; set; }

        /// <summary>
        /// The eight speed and consumption tolerance ints are whole numbers and independent of each
        /// other. The class does not require the amber values to exceed the green ones.
        /// </summary>
        [DataMember]
        public int SpeedToleranceOverCPGreen { get; set; }

        [DataMember]
        public int SpeedToleranceUnderCPGreen { get; set; }

        [DataMember]
        public int SpeedToleranceOverCPAmber { get; set; }

        [DataMember]
        public int SpeedToleranceUnderCPAmber { get; set; }

        [DataMember]
        public int ConsumptionToleranceUnderCPGreen { get; set; }

        [DataMember]
        public int ConsumptionToleranceOverCPGreen { get; set; }

        [DataMember]
        public int ConsumptionToleranceUnderCPAmber { get; set; }

        [DataMember]
        public int ConsumptionToleranceOverCPAmber { get; set; }

        [DataMember]
        public Nullable<DateTime> CrewFly2cLastSyncDate { get; set; }

        [DataMember]
        public string CrewFly2cPostUrl { get; set; }

        [DataMember]
        public string CrewFly2cSettingNotes { get; set; }

        [DataMember]
        public string CrewFly2cBookFlightTicketsNotes { get; set; }

        [DataMember]
        public string CrewFly2cRemoveNonLetterCharRegex { get; set; }

        [DataMember]
        public string CrewFly2cApiUrl { get; set; }

        [DataMember]
        public string SendGridApiAccessKey { get; set; }

        [DataMember]
        public string SendGridApiUrl { get; set; }

        /// <summary>
        /// Nullable&lt;int&gt;, so an absent value reads as null, not 0. This differs from the
        /// plain int members around it.
        /// </summary>
        [DataMember]
        public Nullable<int> MobOverviewCrewJoiningInNextXDays { get; set; }

        [DataMember]
        public int MOCClosedInLastNMonthValue { get; set; }

        [DataMember]
        public int ZennozaTimesheetMissingCrewCount { get; set; }

        [DataMember]
        public string PrchRequestNewSupplierLink { get; set; }

        [DataMember]
        public string HobGroupReportApiUrl { get; set; }

        [DataMember]
        public string MobilisationChecklistApproveMessage { get; set; }

        [DataMember]
        public string CrewCMSLinkURL { get; set; }

        [DataMember]
        public string ExternalLocationPDFOwnerPassword { get; set; }

        [DataMember]
        public int PrchVesLeavingMgmtMnthsLimit { get; set; }

        [DataMember]
        public int PrchVesLeftMgmtMnthsLimit { get; set; }

        [DataMember]
        public string MobilisationChecklistSignOffMessage { get; set; }

        [DataMember]
        public int EnvManWeeklyEventAlertInDays { get; set; }

        [DataMember]
        public int ServiceTrackerConfirmationDays { get; set; }

        [DataMember]
        public bool CheckHazoccWorkRelatedFlagForLTI { get; set; }

        [DataMember]
        public int CRWLastXDaysServiceRecord { get; set; }

        [DataMember]
        public int CRWPlanningRuleCheckRequiredForApprovalTypesInXMonths { get; set; }

        [DataMember]
        public int CRWRelieverReportFilterDays { get; set; }

        [DataMember]
        public int ActiveUserFleetMaxLimit { get; set; }

        [DataMember]
        public bool AllowMultiSelectForEquipmentCategory { get; set; }

        /// <summary>
        /// Like every int member, this batch size arrives as 0 when absent. Any loop that steps by
        /// it must not assume a positive value.
        /// </summary>
        [DataMember]
        public int UpdateCounterReadingBatchSize { get; set; }

        [DataMember]
        public int UpdateRoundWorkOrderRWDBatchSize { get; set; }

        [DataMember]
        public int PaymentTerms { get; set; }

        [DataMember]
        public bool TQEnabled { get; set; }

        /// <summary>
        /// Non-nullable, so absent input yields DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime VesselManagementDate { get; set; }

        [DataMember]
        public int DefaultApprovalLookBackDays { get; set; }

        [DataMember]
        public string VatChartId { get; set; }

        [DataMember]
        public bool PurchBypassLoginOrderAuth { get; set; }

        [DataMember]
        public string VRuleHeader { get; set; }

        [DataMember]
        public int VesGroupInvAuthLimit { get; set; }

        [DataMember]
        public int HDMCopyMultipleComponentsBatchSize { get; set; }

        [DataMember]
        public int CrwHistoricalChecklistLastXMonthRecords { get; set; }

        [DataMember]
        public string BelvitoCatalogTagDescription { get; set; }

        [DataMember]
        public int SupplyScheduleDays { get; set; }

        [DataMember]
        public bool VesselHazoccUnsafeActShowPotentialConsequence { get; set; }

        [DataMember]
        public bool VesselHazoccUnsafeActShowShipOperation { get; set; }

        [DataMember]
        public bool VesselHazoccUnsafeActShowUnsafeActDropdown { get; set; }

        [DataMember]
        public bool VesselHazoccUnsafeConditionShowPotentialConsequence { get; set; }

        [DataMember]
        public bool VesselHazoccUnsafeConditionShowShipOperation { get; set; }

        [DataMember]
        public bool VesselHazoccUnsafeConditionShowUnsafeConditionDropdown { get; set; }

        [DataMember]
        public bool VesselHazoccSafeActShowPotentialConsequence { get; set; }

        [DataMember]
        public bool VesselHazoccSafeActShowShipOperation { get; set; }

        [DataMember]
        public bool VesselHazoccSafeActShowPositiveObservation { get; set; }

        [DataMember]
        public bool OfficeHazoccUnsafeActShowPotentialConsequence { get; set; }

        [DataMember]
        public bool OfficeHazoccUnsafeActShowOfficeOperation { get; set; }

        [DataMember]
        public bool OfficeHazoccUnsafeActShowUnsafeActDropdown { get; set; }

        [DataMember]
        public bool OfficeHazoccUnsafeConditionShowPotentialConsequence { get; set; }

        [DataMember]
        public bool OfficeHazoccUnsafeConditionShowOfficeOperation { get; set; }

        [DataMember]
        public bool OfficeHazoccUnsafeConditionShowUnsafeConditionDropdown { get; set; }

        [DataMember]
        public bool OfficeHazoccSafeActShowPotentialConsequence { get; set; }

        [DataMember]
        public bool OfficeHazoccSafeActShowOfficeOperation { get; set; }

        [DataMember]
        public bool OfficeHazoccSafeActShowPositiveObservation { get; set; }

        /// <summary>
        /// Stored as double; see DefaultAttachmentMaxSize for the precision note.
        /// </summary>
        [DataMember]
        public double UkrainePivDennyiIntermediateBankCharges { get; set; }

        [DataMember]
        public int HSBCIndiaDomesticNEFTLimit { get; set; }

        [DataMember]
        public decimal AFTankerDefault { get; set; }

        [DataMember]
        public decimal DefaultReferCons { get; set; }

        [DataMember]
        public string InvoiceHubEmail { get; set; }

        [DataMember]
        public int MonthlyPayrollReportVesselLimit { get; set; }

        [DataMember]
        public int MonthlyPayrollReportPeriodLimit { get; set; }

        [DataMember]
        public decimal VarianceGoodsLimit { get; set; }

        [DataMember]
        public decimal VarianceFreightLimit { get; set; }

        [DataMember]
        public string DnbBankClient { get; set; }

        [DataMember]
        public string DnbBankID { get; set; }

        [DataMember]
        public string DnbBankIDEvrato { get; set; }

        [DataMember]
        public int DefaultCreditDays { get; set; }

        [DataMember]
        public bool PurchEnableWarehouseMgmt { get; set; }

        [DataMember]
        public string MarketPlaceCatalogOffersNotAvailableNote { get; set; }

        [DataMember]
        public bool VesselManagementJoiningAndLeavingDocument { get; set; }

        [DataMember]
        public bool CheckDefectRescheduleRules { get; set; }

        [DataMember]
        public string PayrollCompanyId { get; set; }

        [DataMember]
        public bool GBLFNFundRequestAutomation { get; set; }

        [DataMember]
        public int CrewPlanReliverSearchHistoricalCostMonth { get; set; }

        [DataMember]
        public bool GblPurchSendQuoteUnsuccessfulEmail { get; set; }

        [DataMember]
        public string GroupCurrency { get; set; }

        [DataMember]
        public bool IsDaughterCraftApplicable { get; set; }

        [DataMember]
        public bool EnableDefectCausationTab { get; set; }

        [DataMember]
        public bool CrewExpSummaryViewByVesGenType { get; set; }

        [DataMember]
        public bool ShowComponentCodeColumn { get; set; }

        [DataMember]
        public int HazoccMillionExposureHrs { get; set; }

        [DataMember]
        public int ComponentNameMaxLength { get; set; }

        [DataMember]
        public int JobNameMaxLength { get; set; }

        [DataMember]
        public bool CopyAlternativeNumberToComponentCode { get; set; }

        [DataMember]
        public string CopyAlternativeNumberTypeComponentCode { get; set; }

        /// <summary>
        /// Another batch size with the same 0-when-absent default as the other batch sizes.
        /// </summary>
        [DataMember]
        public int PMSLibrarySpareBulkImportValidationBatchSize { get; set; }
        /// <summary>
        /// Both flags default to false when not sent, so an older peer that lacks these members
        /// reads them as false.
        /// </summary>
        [DataMember]
        public bool AllowZeroFOAccrual { get; set; }
        [DataMember]
        public bool AllowZeroUnitPrice { get; set; }

        [DataMember]
        public string CrewChangeB2BDefaultSignOffReason { get; set; }

        [DataMember]
        public int EnableDataCorrectionBasedOnNoOfDays { get; set; }

        [DataMember]
        public bool VesselHazoccShowClosureQuestion { get; set; }

        [DataMember]
        public bool AllowTQOrderAuth { get; set; }

        [DataMember]
        public bool EnablePermitWithCOWSections { get; set; }

        [DataMember]
        public bool ClientBasedSupplier { get; set; }

        [DataMember]
        public bool AccountCodeChangePoStage { get; set; }
        [DataMember]
        public bool IsVesselAlternateIdMandatory { get; set; }
        /// <summary>
        /// DataContractSerializer writes this as a collection of key/value entries, and it is null
        /// when absent. Keys are unique within the dictionary, and after deserialization the
        /// default comparer is case-sensitive and ordinal, so "Key" and "key" are separate entries.
        /// No entry is linked to any typed member of this class.
        /// </summary>
        [DataMember]
        public Dictionary<string, string> GblSettings { get; set; }
        /// <summary>
        /// The last member, and a string like the others: null when absent, and written in
        /// alphabetical position, not at the end.
        /// </summary>
        [DataMember]
        public string GblPrlFundRequestBankChargeText { get; set; }
    }
}
