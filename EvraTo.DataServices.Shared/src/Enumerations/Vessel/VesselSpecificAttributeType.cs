/*
 * Declares the fixed set of per-vessel setting identifiers as one serializable enum, with no
 * methods or state. Members 0 to 109 each carry an EnumValueData attribute that pairs a display
 * Name with a record KeyValue, so anything that needs a member's stored key must read it from that
 * attribute. Members 110 to 265 carry no attribute and have neither Name nor KeyValue here.
 * Numeric values run from 0 to 265 in steps of one, and serialized data holds these numbers, while
 * the attribute key is what links a member to a stored record.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.DataAttributes;
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// Each member maps a per-vessel setting to a stored record key through EnumValueData, so the
    /// key, not the numeric value, ties the member to stored data. Numeric values run 0 to 109
    /// without gaps and are used in serialized contracts, so append new members at the end instead
    /// of renumbering.
    /// </summary>
    [DataContract, Serializable]
    public enum VesselSpecificAttributeType
    {
        /// <summary>
        /// Value 0 is the enum default, so an unset field or any zero-initialised value reads as
        /// HDMHierarchyExplorer; by value alone, code cannot tell "not set" from this member.
        /// </summary>
        [EnumValueData(Name = "HDM Hierarchy Explorer",KeyValue ="GLAS00000027")]
        HDMHierarchyExplorer = 0,
        /// <summary>
        /// In this first run, values 0 to 26 take consecutive keys 0027 to 0053 of the same prefix,
        /// so key equals 27 plus value; for example, member 5 carries 0032.
        /// </summary>
        [EnumValueData(Name = "Auto Approval for Accounts", KeyValue = "GLAS00000028")]
        Accounts_IsAutoApproval = 1,
        [EnumValueData(Name = "No Of Days for NAN History", KeyValue = "GLAS00000029")]
        HistoricNAN_NoOfDays = 2,
        [EnumValueData(Name = "Cash Account Currency", KeyValue = "GLAS00000030")]
        CashAccountCurrency = 3,
        [EnumValueData(Name = "Welfare Account Currency", KeyValue = "GLAS00000031")]
        WelfareAccountCurrency = 4,
        [EnumValueData(Name = "Slopchest Account Currency", KeyValue = "GLAS00000032")]
        SlopchestAccountCurrency = 5,
        [EnumValueData(Name = "Crew Changed on Vessel", KeyValue = "GLAS00000033")]
        IsCrewChangedOnVessel = 6,
        /// <summary>
        /// Identifiers in this run run words together, as in Vesselhas and Accessto. Refer to them
        /// exactly as written, since Enum.Parse matches member names case-sensitively unless told
        /// to ignore case.
        /// </summary>
        [EnumValueData(Name = "Vessel has Access to Performance Management", KeyValue = "GLAS00000034")]
        VesselhasAccesstoPerformanceMgmt = 7,
        [EnumValueData(Name = "Crew Change functionality can be performed by", KeyValue = "GLAS00000035")]
        CrewChangePerformedBy = 8,
        [EnumValueData(Name = "Vessel has Access to Pending Availability Request", KeyValue = "GLAS00000036")]
        VesselhasAccesstoPendingAvailabilityRequest = 9,
        [EnumValueData(Name = "Vessel has Access to NAN Manager", KeyValue = "GLAS00000037")]
        VesselhasAccesstoNANManager = 10,
        [EnumValueData(Name = "Vessel can Manage Crew Certificate", KeyValue = "GLAS00000038")]
        VesselcanManageCrewCertificate = 11,
        [EnumValueData(Name = "Vessel has Access to Medical Manager", KeyValue = "GLAS00000039")]
        VesselhasAccesstoMedicalManager = 12,
        [EnumValueData(Name = "Vessel has Access to Allotments", KeyValue = "GLAS00000040")]
        VesselhasAccesstoAllotments = 13,
        [EnumValueData(Name = "Vessel has Access to Crew Management", KeyValue = "GLAS00000041")]
        VesselhasAccesstoCrewManagement = 14,
        [EnumValueData(Name = "Vessel has Access to Crew Onboard Accounts", KeyValue = "GLAS00000042")]
        VesselhasAccesstoCrewOBAccounts = 15,
        /// <summary>
        /// Members 16 and 17 still follow the key-equals-27-plus-value pattern: 27 + 16 gives 0043
        /// and 27 + 17 gives 0044.
        /// </summary>
        [EnumValueData(Name = "Joining briefing overdue days", KeyValue = "GLAS00000043")]
        JoiningBriefingOverdueDays = 16,
        [EnumValueData(Name = "Appraisal next review span", KeyValue = "GLAS00000044")]
        AppraisalNextReviewSpan = 17,
        /// <summary>
        /// Identifier HotelDefectManagerMenuEnable and Name "Vessel has Access to Hotel Defect
        /// Manager" share little wording, so searching by one will not find the other.
        /// </summary>
        [EnumValueData(Name = "Vessel has Access to Hotel Defect Manager", KeyValue = "GLAS00000045")]
        HotelDefectManagerMenuEnable = 18,
        /// <summary>
        /// Members 19 to 26 form a block of parallel instruction settings with keys 0046 to 0053.
        /// Member 26 is the last one where key equals 27 plus value.
        /// </summary>
        [EnumValueData(Name = "HTML5 Profile Instruction", KeyValue = "GLAS00000046")]
        HTML5ProfileInstruction = 19,
        [EnumValueData(Name = "HTML5 NAN Instruction", KeyValue = "GLAS00000047")]
        HTML5NANInstruction = 20,
        [EnumValueData(Name = "HTML5 Availability Request Instruction", KeyValue = "GLAS00000048")]
        HTML5AvailabilityRequestInstruction = 21,
        [EnumValueData(Name = "HTML5 Banking Instruction", KeyValue = "GLAS00000049")]
        HTML5BankingInstruction = 22,
        [EnumValueData(Name = "HTML5 Allotment Instruction", KeyValue = "GLAS00000050")]
        HTML5AllotmentInstruction = 23,
        [EnumValueData(Name = "HTML5 Earning Deduction Instruction", KeyValue = "GLAS00000051")]
        HTML5EarningDeductionInstruction = 24,
        [EnumValueData(Name = "HTML5 Cash Advance Instruction", KeyValue = "GLAS00000052")]
        HTML5CashAdvanceInstruction = 25,
        [EnumValueData(Name = "HTML5 Unsafe Moment Instruction", KeyValue = "GLAS00000053")]
        HTML5UnsafeMomentInstruction = 26,
        /// <summary>
        /// From here on, key order no longer follows member order; keys are assigned independently,
        /// so never derive a key from the member value or its position.
        /// </summary>
        [EnumValueData(Name = "Calendar Work order Planned for maximum days", KeyValue = "GLAS00000064")]
        CalendarWOPlannedForMaxDays= 27,
        /// <summary>
        /// Member 28's key 0065 is one above member 27's 0064, so short runs of adjacent keys still
        /// appear after the sequence breaks.
        /// </summary>
        [EnumValueData(Name = "Counter Work order Planned for maximum days", KeyValue = "GLAS00000065")]
        CounterWOPlannedForMaxDays=28,
        /// <summary>
        /// Keys jump from 0065 to 0078 and then to 0087 across members 28 to 30, so gaps in the key
        /// sequence carry no meaning for this enum.
        /// </summary>
        [EnumValueData(Name = "Planned calendar work order Reschedule Max Limit", KeyValue = "GLAS00000078")]
        PMWORescheduleMaxLimit=29,
        [EnumValueData(Name = "Planned counter work order Reschedule Max Limit", KeyValue = "GLAS00000087")]
        CounterWorkOrderRescheduleMaxLimit=30,
        [EnumValueData(Name = "Planned For Max Limit", KeyValue = "GLAS00000088")]
        PlannedForMaxLimit=31,
        /// <summary>
        /// Member 32's key 0080 is below member 31's 0088, and member 33's 0072 is lower again, so
        /// keys even run backwards between neighbours.
        /// </summary>
        [EnumValueData(Name = "Reschedule Max Interval value in Months", KeyValue = "GLAS00000080")]
        PMWORescheduleMaxIntervalValueMonths=32,
        [EnumValueData(Name = "Ships Work Order Reschedule Max Interval value in Months", KeyValue = "GLAS00000072")]
        SWORescheduleMaxIntervalValueMonth=33,
        /// <summary>
        /// Keys 0144 to 0146 sit in the same prefix as the rest, but they are far apart from their
        /// neighbours' keys, which shows that keys are taken from the stored list rather than
        /// numbered in sequence.
        /// </summary>
        [EnumValueData(Name = "Tres Integration Vessel Mapping", KeyValue = "GLAS00000144")]
        TresIntegrationVesselMapping=34,
        [EnumValueData(Name = "Tres Voyage Integration Configuration", KeyValue = "GLAS00000145")]
        TresVoyageIntegrationConfiguration=35,
        [EnumValueData(Name = "Integration Success Log", KeyValue = "GLAS00000146")]
        IntegrationSuccessLog=36,
        /// <summary>
        /// Members 37 and 38 take adjacent keys 0156 and 0157, ten above member 36's 0146, which
        /// shows how far keys jump between neighbouring values.
        /// </summary>
        [EnumValueData(Name = "Counter Reading Actual Average Add Slab In Percentage", KeyValue ="GLAS00000156")]
        CounterReadingActualAverageAddSlabInPercentage=37,
        [EnumValueData(Name = "Counter Reading Previous Actual Average Multiple Limit", KeyValue ="GLAS00000157")]
        CounterReadingPrevActualAverageMultipleLimit=38,
        [EnumValueData(Name = "Vessel Applicable For Crew Rejoin", KeyValue = "GLAS00000163")]
        VesselApplicableForCrewRejoin=39,
        [EnumValueData(Name = "Alternate Tree Template", KeyValue = "GLAS00000165")]
        AlternateTreeTemplate=40,
        [EnumValueData(Name = "Trigger Work Order Max Allowed Days", KeyValue ="GLAS00000167")]
        TriggerWorkOrderMaxAllowedDays=41,
        /// <summary>
        /// Members 42 to 50 share wording about environment logbooks, but their keys 0169 to 0186
        /// skip 0173 to 0178 and 0182 to 0184. The group therefore cannot be selected as one
        /// contiguous key range.
        /// </summary>
        [EnumValueData(Name = "Environmental Manager Electronic Logbook Start Date", KeyValue = "GLAS00000169")]
        EnvManElectronicLogbookStartDate=42,
        [EnumValueData(Name = "Environment Sign Off Verification Rank", KeyValue = "GLAS00000170")]
        EnvironmentSignOffVerificationRank=43,
        [EnumValueData(Name = "EnvMan ORB Part A Logbook Report Path", KeyValue = "GLAS00000171")]
        EnvManORBPartALogbookReportPath=44,
        [EnumValueData(Name = "EnvMan Garbage Logbook Report Path", KeyValue = "GLAS00000172")]
        EnvManGarbageLogbookReportPath=45,
        [EnumValueData(Name = "EnvMan ODS Annexure II Logbook Report Path", KeyValue = "GLAS00000179")]
        EnvManODSAnnexureIILogbookReportPath=46,
        [EnumValueData(Name = "EnvMan ODS Annexure III Logbook Report Path", KeyValue = "GLAS00000180")]
        EnvManODSAnnexureIIILogbookReportPath=47,
        [EnumValueData(Name = "Environment Sewage Treatment Plant", KeyValue = "GLAS00000181")]
        EnvironmentSewageTreatmentPlant=48,
        [EnumValueData(Name = "EnvMan Sewage Logbook Report Path", KeyValue = "GLAS00000185")]
        EnvManSewageLogbookReportPath=49,
        [EnumValueData(Name = "EnvMan ORB Part B Logbook Report Path", KeyValue = "GLAS00000186")]
        EnvManORBPartBLogbookReportPath=50,
        /// <summary>
        /// Members 51 and 52 repeat the wording of members 34 and 35 for another integration. Each
        /// pair has its own adjacent keys, 0187 and 0188 against 0144 and 0145.
        /// </summary>
        [EnumValueData(Name = "StormGeo Integration Vessel Mapping", KeyValue = "GLAS00000187")]
        StormGeoIntegrationVesselMapping=51,
        [EnumValueData(Name = "StormGeo Voyage Integration Configuration", KeyValue = "GLAS00000188")]
        StormGeoVoyageIntegrationConfiguration=52,
        [EnumValueData(Name = "Export Kronos Report Button Visibility", KeyValue = "GLAS00000193")]
        ExportKronosReportButtonVisibility=53,
        [EnumValueData(Name = "Crew Teams Structure", KeyValue = "GLAS00000199")]
        CrewTeamsStructure=54,
        [EnumValueData(Name = "Vessel has Access to Engine Logbook Menu", KeyValue = "GLAS00000200")]
        VesselhasAccesstoEngineLogbookMenu=55,
        [EnumValueData(Name = "Override Crew Change At Office", KeyValue = "GLAS00000206")]
        OverrideCrewChangeAtOffice=56,
        [EnumValueData(Name = "New Tree With Component Hierarchy", KeyValue = "GLAS00000207")]
        NewTreeWithComponentHierarchy=57,
        [EnumValueData(Name = "Work And Rest Comment Available For All Crew", KeyValue = "GLAS00000250")]
        WorkAndRestCommentAvailableForAllCrew=58,
        /// <summary>
        /// Members 59 and 60 are batch sizes keyed 0258 and 0260, leaving 0259 unused here; member
        /// 61 is a third batch size at 0317.
        /// </summary>
        [EnumValueData(Name = "Update Counter Reading Batch Size", KeyValue = "GLAS00000258")]
        UpdateCounterReadingBatchSize=59,
        [EnumValueData(Name = "Update Round Work Order RWD Batch Size", KeyValue = "GLAS00000260")]
        UpdateRoundWorkOrderRWDBatchSize=60,
        [EnumValueData(Name = "HDM Copy Multiple Components Batch Size", KeyValue = "GLAS00000317")]
        HDMCopyMultipleComponentsBatchSize=61,
        [EnumValueData(Name = "Enable Job Survey Code", KeyValue = "GLAS00000318")]
        EnableJobSurveyCode=62,
        [EnumValueData(Name = "Catalog Integration Configuration", KeyValue = "GLAS00000319")]
        CatalogIntegrationConfiguration=63,
        [EnumValueData(Name = "Enable Belvito Catalogue", KeyValue = "GLAS00000323")]
        EnableBelvitoCatalogue=64,
        [EnumValueData(Name = "Enable Fluid Analysis Lube Oil Parameters", KeyValue = "GLAS00000337")]
        EnableFluidAnalysisLubeOilParameters=65,
        [EnumValueData(Name = "Enable Fluid Analysis Fuel Oil Parameters", KeyValue = "GLAS00000338")]
        EnableFluidAnalysisFuelOilParameters=66,
        /// <summary>
        /// Member 67 and the column settings 97 and 98 cover sign-on meeting and mid-term feedback
        /// separately. They are distinct values with distinct keys 0376, 0599 and 0600, and nothing
        /// here ties them together.
        /// </summary>
        [EnumValueData(Name = "Enforce Signon Meeting And Mid Term Feedback", KeyValue = "GLAS00000376")]
        EnforceSignonMeetingAndMidTermFeedback = 67,
        [EnumValueData(Name = "CII Imported Date", KeyValue = "GLAS00000386")]
        CIIImportedDate = 68,
        /// <summary>
        /// Member 69's key 0404 is higher than both 70's 0390 and 72's 0403. Its Name says
        /// "Onboarding Expenses Tab" while the identifier says OnboardExpenses, so match this
        /// setting by key.
        /// </summary>
        [EnumValueData(Name = "Enable Onboarding Expenses Tab", KeyValue = "GLAS00000404")]
        EnableOnboardExpenses = 69,
        [EnumValueData(Name = "Voyage Digital Verification Start Date", KeyValue = "GLAS00000390")]
        VoyageDigitalVerificationStartDate = 70,
        [EnumValueData(Name = "Voyage Digital Verification Last Event Date", KeyValue = "GLAS00000392")]
        VoyageDigitalVerificationLastEventDate = 71,
        /// <summary>
        /// Key 0403 sits directly below member 69's 0404 and member 73's 0405, so three adjacent
        /// keys are spread over values 69, 72 and 73.
        /// </summary>
        [EnumValueData(Name = "Payment Limit", KeyValue = "GLAS00000403")]
        PaymentLimit = 72,
        [EnumValueData(Name = "Excluded Attachment Validation Transaction Types", KeyValue = "GLAS00000405")]
        ExcludedAttachmentValidationTransactionTypes = 73,
        /// <summary>
        /// Name repeats the identifier text here, the earliest member where that happens, ahead of
        /// the similar members further down.
        /// </summary>
        [EnumValueData(Name = "VoyagePortNoonMandatory", KeyValue = "GLAS00000416")]
        VoyagePortNoonMandatory = 74,
        [EnumValueData(Name = "Vessel has access to V.Link", KeyValue = "GLAS00000417")]
        VesselHasAccessToVLink = 75,
        [EnumValueData(Name = "Edit Travel Days", KeyValue = "GLAS00000429")]
        EditTravelDays = 76,
        /// <summary>
        /// This member uses a different key prefix from its neighbours, so code that filters
        /// settings by key prefix must include it explicitly.
        /// </summary>
        [EnumValueData(Name = "Save WIR To Shipsure", KeyValue = "TAAA00000003")]
        SaveWIRToShipsure = 77,
        /// <summary>
        /// Keys return to the first prefix right after member 77, so a prefix does not mark a
        /// contiguous range of values either; member 78 takes 0439.
        /// </summary>
        [EnumValueData(Name = "Fetch Latest Digital Verification Data From Office", KeyValue = "GLAS00000439")]
        FetchLatestDigitalVerificationDataFromOffice = 78,
        [EnumValueData(Name = "Vessel has Access to Work Planning", KeyValue = "GLAS00000441")]
        WorkPlanningMenuEnable = 79,
        /// <summary>
        /// Member 80's key 0421 is lower than 78's 0439 and 79's 0441, another backward step. It
        /// lies just above 74's 0416 and 75's 0417.
        /// </summary>
        [EnumValueData(Name = "Voyage Enable Additional Events For Verification", KeyValue = "GLAS00000421")]
        VoyageEnableAdditionalEventsForVerification = 80,
        [EnumValueData(Name = "Do not Show Service Spares In Inventory Value Report", KeyValue = "GLAS00000503")]
        DonotShowServiceSparesInInventoryValueReport = 81,
        [EnumValueData(Name = "Enable Cargo Boil Off For Consumption", KeyValue = "GLAS00000504")]
        EnableCargoBoilOffForConsumption = 82,
        /// <summary>
        /// Identifier EnableEpermitMenu adds Menu and drops the hyphen of Name "Enable E-Permit",
        /// so plain string matching between the two fails.
        /// </summary>
        [EnumValueData(Name = "Enable E-Permit", KeyValue = "GLAS00000505")]
        EnableEpermitMenu = 83,
        [EnumValueData(Name = "PMS Work Orders can use Risk Assessment", KeyValue = "GLAS00000532")]
        PMSWorkOrdersCanUseRiskAssessment = 84,
        /// <summary>
        /// Members 85 to 87 hold adjacent keys 0559 to 0561. By name, 86 and 87 pair an enable
        /// switch with a mandatory switch for the same tab, but they remain independent values.
        /// </summary>
        [EnumValueData(Name = "Defect Corrective Actions Mandatory", KeyValue = "GLAS00000559")]
        DefectCorrectiveActionsMandatory = 85,
        [EnumValueData(Name = "Enable Defect Causation Tab", KeyValue = "GLAS00000560")]
        EnableDefectCausationTab = 86,
        [EnumValueData(Name = "Defect Causation Mandatory", KeyValue = "GLAS00000561")]
        DefectCausationMandatory = 87,
        /// <summary>
        /// Value 88 has a key lower than the keys of members 81 to 87; look settings up by exact
        /// key, never by range.
        /// </summary>
        [EnumValueData(Name = "Activate UserId For Login", KeyValue = "GLAS00000508")]
        ActivateUserIdForLogin=88,
        /// <summary>
        /// EnableNextofKinDetails and member 257, VM_NEXT_OF_KIN_DETAILS, are separate values, and
        /// only this one has a key attached.
        /// </summary>
        [EnumValueData(Name = "Enable Next of Kin Details", KeyValue = "GLAS00000575")]
        EnableNextofKinDetails =89,
        /// <summary>
        /// Members 90 to 96, and several later ones, use a second key prefix; both prefixes belong
        /// to this one enum.
        /// </summary>
        [EnumValueData(Name = "Consumable System Areas", KeyValue = "MRAA00000010")]
        ConsumableSystemAreas=90,
        /// <summary>
        /// Keys jump within the second prefix as well: 90 and 91 take 0010 and 0011, 92 and 93 take
        /// 0031 and 0032, and 94 drops back to 0021.
        /// </summary>
        [EnumValueData(Name = "Service System Area", KeyValue = "MRAA00000011")]
        ServiceSystemArea=91,
        /// <summary>
        /// Members 92 and 93 share the same display Name and differ only in key, so Name cannot
        /// serve as a unique lookup for these two.
        /// </summary>
        [EnumValueData(Name = "System Areas to consider for Consumable Requisition.", KeyValue = "MRAA00000031")]
        ConsumableRequisitionSystemAreas=92,
        [EnumValueData(Name = "System Areas to consider for Consumable Requisition.", KeyValue = "MRAA00000032")]
        ServiceRequisitionSystemAreas=93,
        /// <summary>
        /// Key 0021 is below the 0031 and 0032 of the two members above, and 95 follows at 0022, so
        /// the second prefix is not ordered by value either.
        /// </summary>
        [EnumValueData(Name = "Copy Alternative Number to Component Code", KeyValue = "MRAA00000021")]
        CopyAlternativeNumberToComponentCode = 94,
        [EnumValueData(Name = "Copy Alternative Number Type Component Code", KeyValue = "MRAA00000022")]
        CopyAlternativeNumberTypeComponentCode = 95,
        /// <summary>
        /// Member 96 is a different value from member 193, PMS_ShowUSDValuesInInventoryValueReport,
        /// which carries no attribute; only 96 resolves to a key.
        /// </summary>
        [EnumValueData(Name = "Show USD Values In Inventory Value Report", KeyValue = "MRAA00000042")]
        ShowUSDValuesInInventoryValueReport = 96,
        /// <summary>
        /// Member 97 switches back to the first prefix after seven second-prefix members, and 100
        /// and 102 switch again, so the two prefixes interleave through the rest of the attributed
        /// list.
        /// </summary>
        [EnumValueData(Name = "Enable Mid-Term Feedback Column", KeyValue = "GLAS00000599")]
        EnableMidTermFeedbackColumn = 97,
        [EnumValueData(Name = "Enable Sign On Meeting Column", KeyValue = "GLAS00000600")]
        EnableSignOnMeetingColumn = 98,
        [EnumValueData(Name = "Enable Active Objective", KeyValue = "GLAS00000601")]
        EnableActiveOBJ = 99,
        /// <summary>
        /// Some later members use the member identifier itself as the display Name, so Name is not
        /// always human-readable text.
        /// </summary>
        [EnumValueData(Name = "InspectionVersionNo", KeyValue = "MRAA00000046")]
        InspectionVersionNo = 100,
        /// <summary>
        /// Member 101's key 0603 skips 0602, which no member here carries; member 99 holds 0601.
        /// </summary>
        [EnumValueData(Name = "Enable Next Appraisal", KeyValue = "GLAS00000603")]
        EnableNextAppraisal = 101,
        [EnumValueData(Name = "Enable Data Correction Based On No Of Days", KeyValue = "MRAA00000048")]
        EnableDataCorrectionBasedOnNoOfDays = 102,
        [EnumValueData(Name = "EnableDelayTrack", KeyValue = "MRAA00000102")]
        EnableDelayTrack = 103,
        [EnumValueData(Name = "MandatoryEtaEtc", KeyValue = "MRAA00000103")]
        MandatoryEtaEtc = 104,
        /// <summary>
        /// Member 105's key 0084 is lower than 103's 0102 and 104's 0103, the same kind of backward
        /// step seen in the first prefix.
        /// </summary>
        [EnumValueData(Name = "ConsiderRiskFactorInJsaWorkflow", KeyValue = "MRAA00000084")]
        ConsiderRiskFactorInJsaWorkflow = 105,
        [EnumValueData(Name = "EnablePermitWithCOWSections", KeyValue = "MRAA00000141")]
        EnablePermitWithCOWSections = 106,
        /// <summary>
        /// Member 107 uses a spaced, readable Name while its neighbours 106 and 108 use identifier
        /// text, so the two Name styles alternate member by member.
        /// </summary>
        [EnumValueData(Name = "Defect Risk And Safety Mandatory", KeyValue = "MRAA00000143")]
        DefectRiskAndSafetyMandatory = 107,
        /// <summary>
        /// Members 108 and 109 both concern crew acknowledgement for toolbox talks, and member 214,
        /// ToolboxTalkWithPinAndPassword, is a third, unattributed value with a similar identifier.
        /// This enum links none of the three.
        /// </summary>
        [EnumValueData(Name = "CrewAcknowledgementMandatoryForToolboxTalk", KeyValue = "MRAA00000149")]
        CrewAcknowledgementMandatoryForToolboxTalk = 108,
        /// <summary>
        /// The display Name contains a slash that the member name leaves out, so member name and
        /// Name cannot be converted into each other by simple rules.
        /// </summary>
        [EnumValueData(Name = "ToolboxTalkCrewAcknowledgementwithPIN/Password", KeyValue = "MRAA00000164")]
        ToolboxTalkCrewAcknowledgementwithPINPassword = 109,
        /// <summary>
        /// From here on, members carry no EnumValueData, so reading that attribute from any of them
        /// finds nothing and they have no Name or KeyValue. Their values keep counting up by one,
        /// reaching 265.
        /// </summary>
        AAS_DATE = 110,
        /// <summary>
        /// Members 110 to 264 are listed in ordinal, case-sensitive order, so ALLOTMENT sorts
        /// before AllowOrderingByComponentHierarchy because upper-case V precedes lower-case l.
        /// Values follow list position, so inserting a member at its sorted place would shift every
        /// later value.
        /// </summary>
        ALLOCATE_TO_TEAM_IN_MANAGE_CREW = 111,
        ALLOTMENT = 112,
        AVAILABILITY = 113,
        AllowOrderingByComponentHierarchy = 114,
        AlternateNumberTypeToCopyToComponentCode = 115,
        ApplicableToUpdateRoundWorkOrder = 116,
        ApplyNewSysteamAreaComponentTree = 117,
        BANKING = 118,
        /// <summary>
        /// BitPmUseTreeWithComponentHierarchy, HDMUseTreeWithComponentHierarchy,
        /// UseTreeWithComponentHierarchy and USE_TREE_WITH_COMPONENT_HIERARCHY are separate values.
        /// Pick the exact identifier, since nothing here maps one onto another.
        /// </summary>
        BitPmUseTreeWithComponentHierarchy = 119,
        BitSdtCopyAlternativeNumberToComponentCode = 120,
        BitShowComponentLookup = 121,
        CASHADVANCE = 122,
        CanEditFuelOilAnalysisJobParameter = 123,
        CanEditLubeOilAnalysisJobParameter = 124,
        ComponentHierarcyTemplateId = 125,
        ComponentVersionId = 126,
        ConfigCommunication = 127,
        ConfigPaymentCard = 128,
        Config_WorkAndRestManageCrew = 129,
        ConfigureComponentTreeFromParameterViewer = 130,
        /// <summary>
        /// Copymulticomponentbatchsize is a value separate from member 61,
        /// HDMCopyMultipleComponentsBatchSize, which alone carries a key.
        /// </summary>
        Copymulticomponentbatchsize = 131,
        CrewTeamCanPlanningTeamMemberFromAnyTeam = 132,
        DEFECT_MANAGER_HIERARCHY_TEMPLATE = 133,
        DepartmentHierarchyTemplate = 134,
        DigitalVerificationAvailableAtOffice = 135,
        EARNINGDETAIL = 136,
        EligibleInventoryConsumableCategoryLibraryIds = 137,
        EligibleInventoryServiceCategoryLibraryIds = 138,
        EnableComponentTreeInSysAreaTree = 139,
        EnableMaintenanceHistoryWithComponentTreeHierarchy = 140,
        EnableNewSystemAreaComponentTreeStructure = 141,
        EnableNewSystemAreaTemplate = 142,
        EnableSysteArea = 143,
        EnableVesselMappingInspectionsSOF = 144,
        EnvironmentalLogbookGarbage = 145,
        /// <summary>
        /// FuelOilParam and FuelOilParameters are adjacent but distinct values, and neither is
        /// member 66, the attributed fuel-oil setting. The same split recurs with LubOilParam and
        /// LubeOilParameters against member 65.
        /// </summary>
        FuelOilParam = 146,
        FuelOilParameters = 147,
        GlobalAttributeNextHighRiskVesselReviewAcknowledgementStartDate = 148,
        HDMUseTreeWithComponentHierarchy = 149,
        HdmSystemAreaComponentTree = 150,
        Hierarchy = 151,
        HierarchyTemplate = 152,
        HierarchyTemplateId = 153,
        HierarchyTreeEnhancementsforMaintenanceandReportForms = 154,
        HotelUsingComponentHierarchyTree = 155,
        INSPECTIONS = 156,
        IsAlternateNumberCopiedToComponentCode = 157,
        IsApplicableTreeWithComponentHierarchy = 158,
        /// <summary>
        /// Members 159, 160 and 161 differ only by a plural s or the word Structure.
        /// IsCrewTeamStructureApplicable sorts first because upper-case S precedes lower-case s.
        /// </summary>
        IsCrewTeamStructureApplicable = 159,
        IsCrewTeamsApplicable = 160,
        IsCrewTeamsStructureApplicable = 161,
        IsMedicalManager = 162,
        IsSystemAreaComponentHierarchyActive = 163,
        IsSystemTreeViewComponentHierarchy = 164,
        IsWorkPlanningMenuEnabled = 165,
        JobRescheduleCount = 166,
        LogBookAllowedBackDateFrom = 167,
        LogbookDocuments = 168,
        LubOilParam = 169,
        LubeOilHasPriorityOverFuelOilInPMSWorkOrder = 170,
        LubeOilParameters = 171,
        MAKE_USE_OF_DEFECT_SYSTEM_AREA_HIERARCHY_PLUS_COMPONENT_HIERARCHY_TREE = 172,
        MAKE_USE_OF_RISK_AND_SAFETY_MANDATORY_FOR_DEFECT = 173,
        MLC_discharge_monitoring_and_control_logs = 174,
        ManageCrew = 175,
        ManageCrewDetailsForHOD = 176,
        ManageCrewStructureAccess = 177,
        ManageCrewTeamsStructure = 178,
        MaxAllowedTriggeredWorkOrderDueDate = 179,
        Maximum_Reschedule_Attempts_For_Calendar_Spec_WO = 180,
        Maximum_Reschedule_Attempts_For_RH_Spec_WO = 181,
        /// <summary>
        /// MedicaManager, MedicalManager and MedicalManagerAccess are three distinct values, and
        /// MedicaManager sorts first because M precedes l. Members 12 and 162, with related
        /// wording, are further separate values.
        /// </summary>
        MedicaManager = 182,
        MedicalManager = 183,
        MedicalManagerAccess = 184,
        NANMESSAGE = 185,
        NEW_SYSTEM_COMPONENT_TREE_MENU = 186,
        NewComponentTreeWithComponentHierarchy = 187,
        NewPlannedMaintenanceSystemAreaComponentTree = 188,
        NewSysteamAreaComponentTreeApplicable = 189,
        /// <summary>
        /// New_System_Area_Component_Tree sorts after NewSysteamAreaComponentTreeApplicable because
        /// underscore follows upper-case S in ordinal order. It sorts before NewstrucatHDM because
        /// underscore precedes lower-case s.
        /// </summary>
        New_System_Area_Component_Tree = 190,
        NewstrucatHDM = 191,
        OilDiscRType = 192,
        PMS_ShowUSDValuesInInventoryValueReport = 193,
        PROFILE = 194,
        PlannedMaintenance_NewSystemAreaComponentTreeApplicable = 195,
        PmsJobTreeWithComponentHierarchy = 196,
        PmsUseSACFilteredTreeInComponentSelection = 197,
        QuantifyCriteriaAppliable = 198,
        ReportFormHierarchyTemplatePerVessel = 199,
        ReportFuelOilHasPriorityOverLubeOilInPMSWorkOrder = 200,
        RoundsWorkDonebatchSize = 201,
        Schedule = 202,
        SewageRecordBook_ClosingReport = 203,
        ShowCommunicationTab = 204,
        ShowHierarchyTemplateTreeInsteadOfFunctionalTree = 205,
        ShowInventoryComponentHierarchyAsTree = 206,
        ShowPaymentCardTab = 207,
        ShowSparesPriceInUSD = 208,
        SignOffSigneeDetails = 209,
        SpareMappingHierarchy = 210,
        SystemTreeComponentView = 211,
        TeamStructurePreference = 212,
        TechnicalNewSystemAreaAndComponentTreeStructure = 213,
        ToolboxTalkWithPinAndPassword = 214,
        TopLevelHierarchyTemplate = 215,
        TreeWithComponentHierarchyConfiguration = 216,
        TreeWithComponentHierarchyEnabled = 217,
        UNSAFEMOMENT = 218,
        USE_SYSTEMAREA_COMPONENT_TREE_ADJACENCY_LIST = 219,
        USE_TREE_WITH_COMPONENT_HIERARCHY = 220,
        UpdateComponentCounterBatchSize = 221,
        UseMaintenanceTreeWithComponentLinks = 222,
        UseNewPlannedMaintenanceSystemAreaTree = 223,
        UseNewSystemAreaComponentTree = 224,
        UseSystemAreaHierarchyForReportingSearch = 225,
        UseTreeWithComponentHierarchy = 226,
        UseTreeWithComponentHierarchyForMaintainingRoutineTasks = 227,
        UseTreeWithComponentHierarchyInJSA = 228,
        UseTreeWithComponentInstance = 229,
        VESSEL_MANAGEMENT_CREW_ACTIVATE_AUTO_USER = 230,
        VESSEL_MANAGEMENT_CREW_COMMUNICATIONS = 231,
        VESSEL_MANAGEMENT_CREW_CREATE_AUTO_USER = 232,
        VESSEL_MANAGEMENT_CREW_DaysToActivate = 233,
        VESSEL_MANAGEMENT_CREW_EXPENSES = 234,
        /// <summary>
        /// This identifier is a value separate from member 67, which carries the attribute, so a
        /// key can be read only through 67.
        /// </summary>
        VESSEL_MANAGEMENT_CREW_IS_ENFORCE_SIGN_ON_MEETING_MIDTERM_FEEDBACK = 235,
        VESSEL_MANAGEMENT_CREW_PAYMENTCARD = 236,
        VESSEL_MANAGEMENT_CREW_RESTRICT_PLANNEDCREW_PD = 237,
        VESSEL_MANAGEMENT_SITE = 238,
        /// <summary>
        /// VM_CREW_ENFORCE_ACTIVE_OBJ, VM_CREW_ENFORCE_MID_TERM_FEEDBACK and
        /// VM_CREW_ENFORCE_NEXT_APPRAISAL echo the wording of attributed members 99, 97 and 101.
        /// They are nonetheless their own values with no key.
        /// </summary>
        VM_CREW_ENFORCE_ACTIVE_OBJ = 239,
        VM_CREW_ENFORCE_MID_TERM_FEEDBACK = 240,
        VM_CREW_ENFORCE_NEXT_APPRAISAL = 241,
        VM_CREW_ENFORCE_ONBOARDING = 242,
        VM_Crew_Accessibility = 243,
        VM_Crew_Accounting = 244,
        VM_Crew_Allotments = 245,
        VM_Crew_ChangeByOffice = 246,
        VM_Crew_CrewCertificates = 247,
        VM_Crew_CrewTeams = 248,
        VM_Crew_HistoricNAN = 249,
        VM_Crew_JoiningBriefing = 250,
        VM_Crew_MgmtRequireAppr = 251,
        VM_Crew_NAN = 252,
        VM_Crew_NextReview = 253,
        VM_Crew_Performance = 254,
        VM_Crew_ShipSure = 255,
        VM_IsWRCommentApplicableForAll = 256,
        VM_NEXT_OF_KIN_DETAILS = 257,
        Vessel = 258,
        VesselAlertAcknowledgementStartDate = 259,
        VesselManagerPlannedForCalendarBased = 260,
        VesselManagerPlannedForRunningHoursBased = 261,
        VoyageReporting_FetchVerificationDataFromOfficeWhenAlertNotDelivered = 262,
        WOPlanForDaysLimit = 263,
        WeatherAlertAcknowledgmentFunctionalityFrom = 264,
        /// <summary>
        /// Value 265 is the one member after 109 that breaks the ordinal order, and placing it last
        /// leaves every earlier value unchanged. It is distinct from 259,
        /// VesselAlertAcknowledgementStartDate, and 264,
        /// WeatherAlertAcknowledgmentFunctionalityFrom.
        /// </summary>
        AlertAcknowledgementStartDate = 265,
    }
}
