using System;
using System.Linq;
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    /// <summary>
    /// Defines enumerations
    /// </summary>
    public static partial class Enumerations
    {
        /// <summary>
        /// Defines VesselSpecificAttributeType
        /// </summary>
        public enum VesselSpecificAttributeType
        {            
            /// <summary>
            /// HDM Hierarchy Explorer
            /// </summary>
            [EnumValueData(Name = "HDM Hierarchy Explorer", KeyValue = "GLAS00000027")]
            HDMHierarchyExplorer =0,

            /// <summary>
            /// Auto Approval for Accounts
            /// </summary>
            [EnumValueData(Name = "Auto Approval for Accounts", KeyValue = "GLAS00000028")]
            Accounts_IsAutoApproval,

            /// <summary>
            /// No Of Days for NAN History
            /// </summary>
            [EnumValueData(Name = "No Of Days for NAN History", KeyValue = "GLAS00000029")]
            HistoricNAN_NoOfDays,

            /// <summary>
            /// Cash Account Currency
            /// </summary>
            [EnumValueData(Name = "Cash Account Currency", KeyValue = "GLAS00000030")]
            CashAccountCurrency,

            /// <summary>
            /// Welfare Account Currency
            /// </summary>
            [EnumValueData(Name = "Welfare Account Currency", KeyValue = "GLAS00000031")]
            WelfareAccountCurrency,

            /// <summary>
            /// Slopchest Account Currency
            /// </summary>
            [EnumValueData(Name = "Slopchest Account Currency", KeyValue = "GLAS00000032")]
            SlopchestAccountCurrency,

            /// <summary>
            /// Crew Changed Onboard Vessel
            /// </summary>
            [EnumValueData(Name = "Crew Changed on Vessel", KeyValue = "GLAS00000033")]
            IsCrewChangedOnVessel,

            /// <summary>
            /// Vessel has Access to Performance Management
            /// </summary>
            [EnumValueData(Name = "Vessel has Access to Performance Management", KeyValue = "GLAS00000034")]
            VesselhasAccesstoPerformanceMgmt,
            
            /// <summary>
            /// Crew Change functionality can be performed by
            /// </summary>
            [EnumValueData(Name = "Crew Change functionality can be performed by", KeyValue = "GLAS00000035")]
            CrewChangePerformedBy,

            /// <summary>
            /// Vessel has Access to Pending Availability Request
            /// </summary>
            [EnumValueData(Name = "Vessel has Access to Pending Availability Request", KeyValue = "GLAS00000036")]
            VesselhasAccesstoPendingAvailabilityRequest,

            /// <summary>
            /// Vessel has Access to NAN Manager
            /// </summary>
            [EnumValueData(Name = "Vessel has Access to NAN Manager", KeyValue = "GLAS00000037")]
            VesselhasAccesstoNANManager,

            /// <summary>
            /// Vessel can Manage Crew Certificate
            /// </summary>
            [EnumValueData(Name = "Vessel can Manage Crew Certificate", KeyValue = "GLAS00000038")]
            VesselcanManageCrewCertificate,

            /// <summary>
            /// Vessel has Access to Medical Manager
            /// </summary>
            [EnumValueData(Name = "Vessel has Access to Medical Manager", KeyValue = "GLAS00000039")]
            VesselhasAccesstoMedicalManager,

            /// <summary>
            /// Vessel has Access to Allotments
            /// </summary>
            [EnumValueData(Name = "Vessel has Access to Allotments", KeyValue = "GLAS00000040")]
            VesselhasAccesstoAllotments,

            /// <summary>
            /// Vessel has Access to Crew Management
            /// </summary>
            [EnumValueData(Name = "Vessel has Access to Crew Management", KeyValue = "GLAS00000041")]
            VesselhasAccesstoCrewManagement,

            /// <summary>
            /// Vessel has Access to Crew Onboard Accounts
            /// </summary>
            [EnumValueData(Name = "Vessel has Access to Crew Onboard Accounts", KeyValue = "GLAS00000042")]
            VesselhasAccesstoCrewOBAccounts,
            
            /// <summary>
            /// Number of days to set the Joining Briefing Status as Over Due
            /// </summary>
            [EnumValueData(Name = "Joining briefing overdue days", KeyValue = "GLAS00000043")]
            JoiningBriefingOverdueDays,

            /// <summary>
            /// Appraisal next review span in days.
            /// </summary>
            [EnumValueData(Name = "Appraisal next review span", KeyValue = "GLAS00000044")]
            AppraisalNextReviewSpan,

            /// <summary>
            /// Show/Hide Hotel Defect manager menu
            /// </summary>
            [EnumValueData(Name = "Vessel has Access to Hotel Defect Manager", KeyValue = "GLAS00000045")]
            HotelDefectManagerMenuEnable,

            /// <summary>
            /// HTML5 Profile Instruction
            /// </summary>
            [EnumValueData(Name = "HTML5 Profile Instruction", KeyValue = "GLAS00000046")]
            HTML5ProfileInstruction,

            /// <summary>
            /// HTML5 NAN Instruction
            /// </summary>
            [EnumValueData(Name = "HTML5 NAN Instruction", KeyValue = "GLAS00000047")]
            HTML5NANInstruction,

            /// <summary>
            /// HTML5 Availability Request Instruction
            /// </summary>
            [EnumValueData(Name = "HTML5 Availability Request Instruction", KeyValue = "GLAS00000048")]
            HTML5AvailabilityRequestInstruction,

            /// <summary>
            /// HTML5 Banking Instruction
            /// </summary>
            [EnumValueData(Name = "HTML5 Banking Instruction", KeyValue = "GLAS00000049")]
            HTML5BankingInstruction,

            /// <summary>
            /// HTML5 Allotment Instruction
            /// </summary>
            [EnumValueData(Name = "HTML5 Allotment Instruction", KeyValue = "GLAS00000050")]
            HTML5AllotmentInstruction,

            /// <summary>
            /// HTML5 Earning Deduction Instruction
            /// </summary>
            [EnumValueData(Name = "HTML5 Earning Deduction Instruction", KeyValue = "GLAS00000051")]
            HTML5EarningDeductionInstruction,

            /// <summary>
            /// HTML5 Cash Advance Instruction
            /// </summary>
            [EnumValueData(Name = "HTML5 Cash Advance Instruction", KeyValue = "GLAS00000052")]
            HTML5CashAdvanceInstruction,

            /// <summary>
            /// HTML5 Unsafe Moment Instruction
            /// </summary>
            [EnumValueData(Name = "HTML5 Unsafe Moment Instruction", KeyValue = "GLAS00000053")]
            HTML5UnsafeMomentInstruction,

            /// <summary>
            /// Calendar Work Order Planned For Maximum Days
            /// </summary>
            [EnumValueData(Name = "Calendar Work order Planned for maximum days", KeyValue = "GLAS00000064")]
            CalendarWOPlannedForMaxDays,

            /// <summary>
            /// Counter Work Order Planned For Maximum Days
            /// </summary>
            [EnumValueData(Name = "Counter Work order Planned for maximum days", KeyValue = "GLAS00000065")]
            CounterWOPlannedForMaxDays,

            /// <summary>
            /// Calendar Work Order Reschedule Max Limit
            /// </summary>
            [EnumValueData(Name = "Planned calendar work order Reschedule Max Limit", KeyValue = "GLAS00000078")]
            PMWORescheduleMaxLimit,

            /// <summary>
            /// Counter Work Order Reschedule Max Limit
            /// </summary>
            [EnumValueData(Name = "Planned counter work order Reschedule Max Limit", KeyValue = "GLAS00000087")]
            CounterWorkOrderRescheduleMaxLimit,
            
            /// <summary>
            /// Work order Reschedule Max Limit
            /// </summary>
            [EnumValueData(Name = "Planned For Max Limit", KeyValue = "GLAS00000088")]
            PlannedForMaxLimit,

            /// <summary>
            /// Calendar Work Order Reschedule Max Interval Value Months
            /// </summary>
            [EnumValueData(Name = "Reschedule Max Interval value in Months", KeyValue = "GLAS00000080")]
            PMWORescheduleMaxIntervalValueMonths,

            /// <summary>
            /// Ships Work Order Reschedule Max Interval Value Months
            /// </summary>
            [EnumValueData(Name = "Ships Work Order Reschedule Max Interval value in Months", KeyValue = "GLAS00000072")]
            SWORescheduleMaxIntervalValueMonth,

            /// <summary>
            /// Vessel Mapping Tres Integration
            /// </summary>
            [EnumValueData(Name = "Tres Integration Vessel Mapping", KeyValue = "GLAS00000144")]
            TresIntegrationVesselMapping,

            /// <summary>
            /// Vessel Mapping Tres Integration Voyage
            /// </summary>
            [EnumValueData(Name = "Tres Voyage Integration Configuration", KeyValue = "GLAS00000145")]
            TresVoyageIntegrationConfiguration,

            /// <summary>
            /// Tres Integration Success Log Button Name
            /// </summary>
            [EnumValueData(Name = "Integration Success Log", KeyValue = "GLAS00000146")]
            IntegrationSuccessLog,

            /// <summary>
            /// Counter Reading Previous Average Add Slab In Percentage
            /// </summary>
            [EnumValueData(Name = "Counter Reading Actual Average Add Slab In Percentage", KeyValue = "GLAS00000156")]
            CounterReadingActualAverageAddSlabInPercentage,

            /// <summary>
            /// Counter Reading Previous Actual Average Multiple Limit
            /// </summary>
            [EnumValueData(Name = "Counter Reading Previous Actual Average Multiple Limit", KeyValue = "GLAS00000157")]
            CounterReadingPrevActualAverageMultipleLimit,

            /// <summary>
            /// Vessel Applicable For Crew Rejoin
            /// </summary>
            [EnumValueData(Name = "Vessel Applicable For Crew Rejoin", KeyValue = "GLAS00000163")]
            VesselApplicableForCrewRejoin,

            /// <summary>
            /// Alternate Tree Template
            /// </summary>
            [EnumValueData(Name = "Alternate Tree Template", KeyValue = "GLAS00000165")]
            AlternateTreeTemplate,

            /// <summary>
            /// Calendar/Counter Work Order Rescheduled for maximum days
            /// </summary>
            [EnumValueData(Name = "Trigger Work Order Max Allowed Days", KeyValue = "GLAS00000167")]
            TriggerWorkOrderMaxAllowedDays,

            /// <summary>
            /// Environmental Manager Electronic Logbook Start Date
            /// </summary>
            [EnumValueData(Name = "Environmental Manager Electronic Logbook Start Date", KeyValue = "GLAS00000169")]
            EnvManElectronicLogbookStartDate,

            /// <summary>
            /// Environment Sign Off Verification Rank
            /// </summary>
            [EnumValueData(Name = "Environment Sign Off Verification Rank", KeyValue = "GLAS00000170")]
            EnvironmentSignOffVerificationRank,

            /// <summary>
            /// EnvMan ORB Part A Logbook Report Path
            /// </summary>
            [EnumValueData(Name = "EnvMan ORB Part A Logbook Report Path", KeyValue = "GLAS00000171")]
            EnvManORBPartALogbookReportPath,

            /// <summary>
            /// EnvMan Garbage Logbook Report Path
            /// </summary>
            [EnumValueData(Name = "EnvMan Garbage Logbook Report Path", KeyValue = "GLAS00000172")]
            EnvManGarbageLogbookReportPath,

            /// <summary>
            /// EnvMan ODS Annexure II Logbook Report Path
            /// </summary>
            [EnumValueData(Name = "EnvMan ODS Annexure II Logbook Report Path", KeyValue = "GLAS00000179")]
            EnvManODSAnnexureIILogbookReportPath,

            /// <summary>
            /// EnvMan ODS Annexure III Logbook Report Path
            /// </summary>
            [EnumValueData(Name = "EnvMan ODS Annexure III Logbook Report Path", KeyValue = "GLAS00000180")]
            EnvManODSAnnexureIIILogbookReportPath,

            /// <summary>
            /// Environment Sewage Treatment Plant
            /// </summary>
            [EnumValueData(Name = "Environment Sewage Treatment Plant", KeyValue = "GLAS00000181")]
            EnvironmentSewageTreatmentPlant,

            /// <summary>
            /// EnvMan Sewage Logbook Report Path
            /// </summary>
            [EnumValueData(Name = "EnvMan Sewage Logbook Report Path", KeyValue = "GLAS00000185")]
            EnvManSewageLogbookReportPath,

            /// <summary>
            /// EnvMan ORB Part B Logbook Report Path
            /// </summary>
            [EnumValueData(Name = "EnvMan ORB Part B Logbook Report Path", KeyValue = "GLAS00000186")]
            EnvManORBPartBLogbookReportPath,

            /// <summary>
            /// StormGeo Integration Vessel Mapping
            /// </summary>
            [EnumValueData(Name = "StormGeo Integration Vessel Mapping", KeyValue = "GLAS00000187")]
            StormGeoIntegrationVesselMapping,

            /// <summary>
            /// StormGeo Voyage Integration Config
            /// </summary>
            [EnumValueData(Name = "StormGeo Voyage Integration Configuration", KeyValue = "GLAS00000188")]
            StormGeoVoyageIntegrationConfiguration,

            /// <summary>
            /// Export Kronos Report Button Visibility
            /// </summary>
            [EnumValueData(Name = "Export Kronos Report Button Visibility", KeyValue = "GLAS00000193")]
            ExportKronosReportButtonVisibility,

            /// <summary>
            /// CrewTeamsStructure
            /// </summary>
            [EnumValueData(Name = "Crew Teams Structure", KeyValue = "GLAS00000199")]
            CrewTeamsStructure,

            /// <summary>
            /// Vessel has Access to Engine Logbook
            /// </summary>
            [EnumValueData(Name = "Vessel has Access to Engine Logbook Menu", KeyValue = "GLAS00000200")]
            VesselhasAccesstoEngineLogbookMenu,

            /// <summary>
            /// Show Crew Change form In Shipsure
            /// </summary>
            [EnumValueData(Name = "Override Crew Change At Office", KeyValue = "GLAS00000206")]
            OverrideCrewChangeAtOffice,

            #region New tree with Component Hierarchy
            /// <summary>
            /// New tree with Component Hierarchy
            /// </summary>
            [EnumValueData(Name = "New Tree With Component Hierarchy", KeyValue = "GLAS00000207")]
            NewTreeWithComponentHierarchy,

            #endregion

            #region Work and Rest Comment, Crew Batch Saving

            /// <summary>
            /// Work And Rest Comment Available For All Crew
            /// </summary> 
            [EnumValueData(Name = "Work And Rest Comment Available For All Crew", KeyValue = "GLAS00000250")]
            WorkAndRestCommentAvailableForAllCrew,

            /// <summary>
            /// Update Counter Reading Batch Size
            /// </summary> 
            [EnumValueData(Name = "Update Counter Reading Batch Size", KeyValue = "GLAS00000258")]
            UpdateCounterReadingBatchSize,

            /// <summary>
            /// Update Round Work Order RWD Batch Size
            /// </summary> 
            [EnumValueData(Name = "Update Round Work Order RWD Batch Size", KeyValue = "GLAS00000260")]
            UpdateRoundWorkOrderRWDBatchSize,

            /// <summary>
            /// HDM Copy Multiple Components Batch Size
            /// </summary> 
            [EnumValueData(Name = "HDM Copy Multiple Components Batch Size", KeyValue = "GLAS00000317")]
            HDMCopyMultipleComponentsBatchSize,

            /// <summary>
            /// Job Survey Code To be Enable
            /// </summary>
            [EnumValueData(Name = "Enable Job Survey Code", KeyValue = "GLAS00000318")]
            EnableJobSurveyCode,

            /// <summary>
            /// Catolog Integration Vessel Mapping
            /// </summary>
            [EnumValueData(Name = "Catalog Integration Configuration", KeyValue = "GLAS00000319")]
            CatalogIntegrationConfiguration,

            /// <summary>
            /// Enable Belvito Catalogue for Vessel
            /// </summary>
            [EnumValueData(Name = "Enable Belvito Catalogue", KeyValue = "GLAS00000323")]
            EnableBelvitoCatalogue,            
            #endregion Work And Rest Comment

            #region AIP-15875 - Fluid Analysis

            /// <summary>
            /// Lube Oil Parameters To be Enable
            /// </summary>
            [EnumValueData(Name = "Enable Fluid Analysis Lube Oil Parameters", KeyValue = "GLAS00000337")]
            EnableFluidAnalysisLubeOilParameters,

            /// <summary>
            /// Fuel Oil Parameters To be Enable
            /// </summary>
            [EnumValueData(Name = "Enable Fluid Analysis Fuel Oil Parameters", KeyValue = "GLAS00000338")]
            EnableFluidAnalysisFuelOilParameters,

            #endregion AIP-15875 - Fluid Analysis

            /// <summary>
            /// Show Signon Meeting and Mid-Term Feedback in Save Appraisal Screen
            /// </summary>
            [EnumValueData(Name = "Enforce Signon Meeting And Mid Term Feedback", KeyValue = "GLAS00000376")]
            EnforceSignonMeetingAndMidTermFeedback,

            #region CII

            /// <summary>
            /// CII Data Imported Date 
            /// </summary>
            [EnumValueData(Name = "CII Imported Date", KeyValue = "GLAS00000386")]
            CIIImportedDate,

            #endregion CII - AIP-22118, AIP-22529

            #region On-Board Expenses
            /// <summary>
            /// On Boarding Expenses
            /// </summary>
            [EnumValueData(Name = "Enable Onboarding Expenses Tab", KeyValue = "GLAS00000404")]
            EnableOnboardExpenses,
            #endregion On-Board Expenses - AIP-22934

            #region Voyage Digital Verification
            /// <summary>
            /// Voyage Digital Verification Start Date
            /// </summary>
            [EnumValueData(Name = "Voyage Digital Verification Start Date", KeyValue = "GLAS00000390")]
            VoyageDigitalVerificationStartDate,

            /// <summary>
            /// Voyage Digital Verification Last Event Date
            /// </summary>
            [EnumValueData(Name = "Voyage Digital Verification Last Event Date", KeyValue = "GLAS00000392")]
            VoyageDigitalVerificationLastEventDate,
            #endregion

            #region UnLock/Payment Limit
            /// <summary>
            /// Payment Limit
            /// </summary>
            [EnumValueData(Name = "Payment Limit", KeyValue = "GLAS00000403")]
            PaymentLimit,
            #endregion

            #region Voyage Attachment Related
            /// <summary>
            /// Excluded Attachment Validation Transaction Types
            /// </summary>
            [EnumValueData(Name = "Excluded Attachment Validation Transaction Types", KeyValue = "GLAS00000405")]
            ExcludedAttachmentValidationTransactionTypes,
            #endregion

            #region Voyage View/Edit UI Related
            /// <summary>
            /// To add voyage end port noon validation.
            /// </summary>
            [EnumValueData(Name = "VoyagePortNoonMandatory", KeyValue = "GLAS00000416")]
            VoyagePortNoonMandatory,

            /// <summary>
            /// Vessel has Access to V.Link
            /// </summary>
            [EnumValueData(Name = "Vessel has access to V.Link", KeyValue = "GLAS00000417")]
            VesselHasAccessToVLink,
            #endregion

            #region AIP-24753 - Edit Travel Days
            /// <summary>
            /// Edit Travel Days
            /// </summary>
            [EnumValueData(Name = "Edit Travel Days", KeyValue = "GLAS00000429")]
            EditTravelDays,
            #endregion

            #region Work Instruction Report
            /// <summary>
            /// Save Work Instruction Report To Shipsure
            /// </summary>
            [EnumValueData(Name = "Save WIR To Shipsure", KeyValue = "TAAA00000003")]
            SaveWIRToShipsure,
            #endregion

            #region AIP-25910 - Fetch Latest Digital Verification Data From Office
            /// <summary>
            /// Fetch Latest Digital Verification Data From Office
            /// </summary>
            [EnumValueData(Name = "Fetch Latest Digital Verification Data From Office", KeyValue = "GLAS00000439")]
            FetchLatestDigitalVerificationDataFromOffice,
            #endregion

            #region AIP-25908 - Work Planning
            /// <summary>
            /// Needed to identify if the Vessel has Work Planning Menu access enabled or not.
            /// </summary>
            [EnumValueData(Name = "Vessel has Access to Work Planning", KeyValue = "GLAS00000441")]
            WorkPlanningMenuEnable,
            #endregion

            #region AIP-26453 - Check additional events for verification
            /// <summary>
            /// Check additional events for verification
            /// </summary>
            [EnumValueData(Name = "Voyage Enable Additional Events For Verification", KeyValue = "GLAS00000421")]
            VoyageEnableAdditionalEventsForVerification,
            #endregion            

            #region AIP-24637 - Logic to Server from Cross-Voyage Inventory Value Report
            /// <summary>
            /// DonotShowServiceSparesInInventoryValueReport
            /// To Addressed the Inventory value of Service Spares along with Consumables in the Cross Voyage Reconciliation and Actual OPEX Monthly Inventory Consumption Report
            /// </summary>
            [EnumValueData(Name = "Do not Show Service Spares In Inventory Value Report", KeyValue = "GLAS00000503")]
            DonotShowServiceSparesInInventoryValueReport,

            /// <summary>
            /// To Enable the Cargo Boil off Consumption
            /// </summary>
            [EnumValueData(Name = "Enable Cargo Boil Off For Consumption", KeyValue = "GLAS00000504")]
            EnableCargoBoilOffForConsumption,
            #endregion

            #region  AIP-25258
            /// <summary>
            /// EPermit Menu To Be Enable
            /// </summary>
            [EnumValueData(Name = "Enable E-Permit", KeyValue = "GLAS00000505")]
            EnableEpermitMenu,
            #endregion
            
            #region Enable Or Disable Risk Assessment
            /// <summary>
            /// Enable or Disable Risk Assessment for PMS Work Orders
            /// </summary>
            [EnumValueData(Name = "PMS Work Orders can use Risk Assessment", KeyValue = "GLAS00000532")]
            PMSWorkOrdersCanUseRiskAssessment,
            #endregion

            #region AIP-27901 DefectCorrectiveActionsMandatory
            /// <summary>
            /// Defect Corrective Actions Mandatory
            /// </summary>
            [EnumValueData(Name = "Defect Corrective Actions Mandatory", KeyValue = "GLAS00000559")]
            DefectCorrectiveActionsMandatory,
            #endregion

            #region AIP-27461 DefectCausationTab
            /// <summary>
            /// Enable Defect Causation Tab
            /// </summary>
            [EnumValueData(Name = "Enable Defect Causation Tab", KeyValue = "GLAS00000560")]
            EnableDefectCausationTab,

            /// <summary>
            /// Defect Causation Mandatory
            /// </summary>
            [EnumValueData(Name = "Defect Causation Mandatory", KeyValue = "GLAS00000561")]
            DefectCausationMandatory,
            #endregion AIP-27461 DefectCausationTab
            
            /// <summary>
            /// Activate User Id For Login
            /// </summary>
            [EnumValueData(Name = "Activate UserId For Login", KeyValue = "GLAS00000508")]
            ActivateUserIdForLogin,                        

            #region Enable Next of Kin Details
            /// <summary>
            /// Office or Vessel, Ship crew HTML5 profile - if Ship, Crew - Next of Kin Details
            /// </summary>
            [EnumValueData(Name = "Enable Next of Kin Details",KeyValue = "GLAS00000575")]
            EnableNextofKinDetails, 
            #endregion Enable Next of Kin Details

            /// <summary>
            /// Consumable System Areas
            /// </summary>
            [EnumValueData(Name = "Consumable System Areas",KeyValue = "MRAA00000010")]
            ConsumableSystemAreas, 

            /// <summary>
            /// Service System Area
            /// </summary>
            [EnumValueData(Name = "Service System Area",KeyValue = "MRAA00000011")]
            ServiceSystemArea, 
            
            #region AIP-27840 - System Areas to consider for Consumable Requisition
            /// <summary>
            /// Because no number is given, this takes its value from its position: 92, counting
            /// from HDMHierarchyExplorer = 0 and adding one per member. Adding or removing a member
            /// above it shifts that number, while the KeyValue "MRAA00000031" does not change. Only
            /// the KeyValue is unaffected by reordering.
            /// </summary>
            [EnumValueData(Name = "System Areas to consider for Consumable Requisition.", KeyValue = "MRAA00000031")]
            ConsumableRequisitionSystemAreas,

            /// <summary>
            /// This follows ConsumableRequisitionSystemAreas, so its value is 93, and its KeyValue
            /// is the next in sequence. No two members of this enum share a KeyValue, so
            /// "MRAA00000032" alone picks out this setting.
            /// </summary>
            [EnumValueData(Name = "System Areas to consider for Consumable Requisition.", KeyValue = "MRAA00000032")]
            ServiceRequisitionSystemAreas,
            #endregion AIP-27840 - System Areas to consider

            #region AIP-29680 - Copy Alternative Number To Component Code (HDM)            
            /// <summary>
            /// Declaration order and KeyValue order differ here. MRAA00000021 is declared after
            /// MRAA00000031 and MRAA00000032, so neither order can be worked out from the other.
            /// This member's value is 94 by position.
            /// </summary>
            [EnumValueData(Name = "Copy Alternative Number to Component Code", KeyValue = "MRAA00000021")]
            CopyAlternativeNumberToComponentCode,

            /// <summary>
            /// This is declared directly after CopyAlternativeNumberToComponentCode, so its value
            /// is exactly one more (95). Moving either member breaks that pairing of numbers, but
            /// not their KeyValues.
            /// </summary>
            [EnumValueData(Name = "Copy Alternative Number Type Component Code", KeyValue = "MRAA00000022")]
            CopyAlternativeNumberTypeComponentCode,
            #endregion AIP-29680 - Copy Alternative Number To Component Code (HDM)

            #region AIP-29862 - Inventory Value Report - Show USD
            /// <summary>
            /// Show USD Colums in Inventory Value Report
            /// </summary>
            [EnumValueData(Name = "Show USD Values In Inventory Value Report", KeyValue = "MRAA00000042")]
            ShowUSDValuesInInventoryValueReport,
            #endregion AIP-29862

            #region AIP-30099 - MidTerm Feedback, Sign On Meeting and Active Objectives on Save Appraisal Popup
            /// <summary>
            /// Enable Mid-Term Feedback Column
            /// </summary>
            [EnumValueData(Name = "Enable Mid-Term Feedback Column", KeyValue = "GLAS00000599")]
            EnableMidTermFeedbackColumn,

            /// <summary>
            /// Enable Sign On Meeting Column
            /// </summary>
            [EnumValueData(Name = "Enable Sign On Meeting Column", KeyValue = "GLAS00000600")]
            EnableSignOnMeetingColumn,

            /// <summary>
            /// Enable Active Objective
            /// </summary>
            [EnumValueData(Name = "Enable Active Objective", KeyValue = "GLAS00000601")]
            EnableActiveOBJ,
            #endregion AIP-30099

            #region AIP-30086 Inspection Version No
            /// <summary>
            /// Select specific Version Number to get filtered Prompts
            /// </summary>
            [EnumValueData(Name = "InspectionVersionNoInt",
                            KeyValue = "MRAA00000046")]
            InspectionVersionNo,
            #endregion AIP-30086 Inspection Version No

            #region AIP-24349
            /// <summary>
            /// Enable Appraisal - Next Appraisal Tab
            /// </summary>
            [EnumValueData(Name = "Enable Next Appraisal",
                             KeyValue = "GLAS00000603")]
            EnableNextAppraisal,
            #endregion AIP-24349
            
            #region AIP-26522 Enable Data Correction Based On No Of Days
            /// <summary>
            /// Enable Data Correction Based On No Of Days
            /// </summary>
            [EnumValueData(Name = "Enable Data Correction Based On No Of Days",
                            KeyValue = "MRAA00000048")]
            EnableDataCorrectionBasedOnNoOfDays,
            #endregion AIP-26522 Enable Data Correction Based On No Of Days

            #region AIP-29473 Delay Tracking
            /// <summary>
            /// Enable Delay Track Module
            /// </summary>
            [EnumValueData(Name = "EnableDelayTrack",
                            KeyValue = "MRAA00000102")]
            EnableDelayTrack,
            #endregion AIP-29473 Delay Tracking

            #region AIP-29473 Delay Track Validation Setting
            /// <summary>
            /// Enable Delay Track - ETA/ETC Fields should be mandatory
            /// </summary>
            [EnumValueData(Name = "MandatoryEtaEtc",
                            KeyValue = "MRAA00000103")]
            MandatoryEtaEtc,
            #endregion AIP-29473 Delay Track Validation Setting

            #region AIP-30080 - JSA
            /// <summary>
            /// Enable -- ConsiderRiskFactorInJsaWorkflow
            /// </summary>
            [EnumValueData(Name = "ConsiderRiskFactorInJsaWorkflow",
                            KeyValue = "MRAA00000084")]
            ConsiderRiskFactorInJsaWorkflow,
            #endregion AIP-30080 - JSA

            #region Permit - COW Sections
            /// <summary>
            /// Enable -- EnablePermitWithCOWSections
            /// </summary>
            [EnumValueData(Name = "EnablePermitWithCOWSections",
                            KeyValue = "MRAA00000141")]
            EnablePermitWithCOWSections,
            #endregion Permit - COW Sections

            #region Defect Risk And Safety
            /// <summary>
            /// Defect Risk And Safety Mandatory
            /// </summary>
            [EnumValueData(Name = "Defect Risk And Safety Mandatory", KeyValue = "MRAA00000143")]
            DefectRiskAndSafetyMandatory,
            #endregion AIP-26587

            #region Enable Crew Acknowledgement Mandatory For Toolbox Talk
            /// <summary>
            /// The Name is the member name written out, with no spaces, so it shows that way
            /// wherever Name is used as display text. Its value by position is 108.
            /// </summary>
            [EnumValueData(Name = "CrewAcknowledgementMandatoryForToolboxTalk", KeyValue = "MRAA00000149")]
            CrewAcknowledgementMandatoryForToolboxTalk,
            #endregion AIP-31094 Enable Crew Acknowledgement Mandatory For Toolbox Talk

            #region AIP-31532 Toolbox Talk Crew Acknowledgement with PIN/Password
            /// <summary>
            /// The Name contains "/", which a C# identifier cannot, so the member name leaves it
            /// out. Code that turns Name back into a member must not assume the two strings match.
            /// Its value by position is 109.
            /// </summary>
            [EnumValueData(Name = "ToolboxTalkCrewAcknowledgementwithPIN/Password", KeyValue = "MRAA00000164")]
            ToolboxTalkCrewAcknowledgementwithPINPassword,
            #endregion

            #region AIP-30586 - Restrict Planned Crew Positions Tab
            /// <summary>
            /// Boolean to hide/show Planned Crew Positions (PDView) Tab
            /// </summary>
            [EnumValueData(Name = "RestrictPlannedCrewPDView",
                            KeyValue = "MRAA00000182")]
            RestrictPlannedCrewPDView,
            #endregion AIP-30586 - Restrict Planned Crew Positions Tab

            #region AIP-32409 - Vessel Mapping to each type of Inspection 
            /// <summary>
            /// As with the other settings in identifier style, Name and member name are the same
            /// text. Its value by position is 111, one after RestrictPlannedCrewPDView.
            /// </summary>
            [EnumValueData(Name = "InspectionTypeVesselMappingEnabled",
                            KeyValue = "MRAA00000188")]
            InspectionTypeVesselMappingEnabled,
            #endregion

            #region AIP-32357 - EnvMan Water Ballast Logbook Report Template
            /// <summary>
            /// EnvMan Water Ballast Logbook Report Path
            /// </summary>
            [EnumValueData(Name = "EnvMan Water Ballast Logbook Report Path", 
                            KeyValue = "MRAA00000190")]
            EnvManWaterBallastLogbookReportPath,
            #endregion

            #region AIP-32026
            /// <summary>
            /// Office or Vessel, Ship crew HTML5 profile - if Ship Enable/Disable to Create Office Users
            /// </summary>
            [EnumValueData(Name = "Create Office User For Crew", KeyValue = "MRAA00000169")]
            CreateOfficeUserForCrew, 
            
            /// <summary>
            /// Office or Vessel, Ship crew HTML5 profile - if Ship Enable/Disable to Activate Office Users
            /// </summary>
            [EnumValueData(Name = "Activate Office User For Crew", KeyValue = "MRAA00000170")]
            ActivateOfficeUserForCrew,
            #endregion AIP-32026

            #region AIP-32825
            /// <summary>
            /// Payment Card Account Currency
            /// </summary>
            [EnumValueData(Name = "Payment Card Account Currency", KeyValue = "GLAS00000614")]
            PaymentCardAccountCurrency,

            /// <summary>
            /// Communications Account Currency
            /// </summary>
            [EnumValueData(Name = "Communications Account Currency", KeyValue = "GLAS00000615")]
            CommunicationsAccountCurrency,

            /// <summary>
            /// Vessel Responsibility Type
            /// </summary>
            [EnumValueData(Name = "Vessel Responsibility Types", KeyValue = "GLAS00000616")]
            VesselResponsibilityTypes,

            /// <summary>
            /// Enable Onboarding Payment Card Account
            /// </summary>
            [EnumValueData(Name = "Enable Onboarding Payment Card Account", KeyValue = "GLAS00000617")]
            EnableOnboardPaymentCard,

            /// <summary>
            /// Enable Onboarding Communications Account
            /// </summary>
            [EnumValueData(Name = "Enable Onboarding Communications Account", KeyValue = "GLAS00000618")]
            EnableOnboardCommunications,
            DEFECT_MANAGER_HIERARCHY_TEMPLATE,
            MAKE_USE_OF_DEFECT_SYSTEM_AREA_HIERARCHY_PLUS_COMPONENT_HIERARCHY_TREE,
            MAKE_USE_OF_RISK_AND_SAFETY_MANDATORY_FOR_DEFECT,
            #endregion AIP-32825
            EnableVesselMappingInspectionsSOF,
            INSPECTIONS,
            TechnicalNewSystemAreaAndComponentTreeStructure,
            MedicalManagerAccess,
            MedicaManager,
            AllowOBPondCash,
            CurrencyCash,
            CurrencyCommunication,
            CurrencyPaymentCard,
            CurrencySlopChest,
            CurrencyWelfare,
            OBPettyCashLimit,
            VESSEL_MANAGEMENT_CREW_ACTIVATE_AUTO_USER,
            VESSEL_MANAGEMENT_CREW_COMMUNICATIONS,
            VESSEL_MANAGEMENT_CREW_CREATE_AUTO_USER,
            VESSEL_MANAGEMENT_CREW_DaysToActivate,
            VESSEL_MANAGEMENT_CREW_EXPENSES,
            VESSEL_MANAGEMENT_CREW_IS_ENFORCE_SIGN_ON_MEETING_MIDTERM_FEEDBACK,
            VESSEL_MANAGEMENT_CREW_PAYMENTCARD,
            VESSEL_MANAGEMENT_CREW_RESTRICT_PLANNEDCREW_PD,
            VESSEL_MANAGEMENT_SITE,
            VM_CREW_ENFORCE_ACTIVE_OBJ,
            VM_CREW_ENFORCE_MID_TERM_FEEDBACK,
            VM_CREW_ENFORCE_NEXT_APPRAISAL,
            VM_CREW_ENFORCE_ONBOARDING,
            VM_Crew_Accessibility,
            VM_Crew_Accounting,
            VM_Crew_Allotments,
            VM_Crew_ChangeByOffice,
            VM_Crew_CrewCertificates,
            VM_Crew_CrewTeams,
            VM_Crew_HistoricNAN,
            VM_Crew_JoiningBriefing,
            VM_Crew_MgmtRequireAppr,
            VM_Crew_NAN,
            VM_Crew_NextReview,
            VM_Crew_Performance,
            VM_Crew_ShipSure,
            VM_IsWRCommentApplicableForAll,
            VM_NEXT_OF_KIN_DETAILS,
            VesselCOBShowAdditionalQuery,
            VesselCOBShowCOCMarks,
            VesselCOBShowCOCNumber,
            VesselCOBShowCOCValidityExpiry,
            VesselCOBShowCapacity,
            VesselCOBShowCertLastSurveyLocationAndDate,
            VesselCOBShowCertificateApplicationDate,
            VesselCOBShowCertificateExpiry,
            VesselCOBShowCertificateOfficialNumber,
            VesselCOBShowColumnHeadings,
            VesselCOBShowComments,
            VesselCOBShowCompetencyCertificateApplicationDate,
            VesselCOBShowCompetencyCertificateExpiry,
            VesselCOBShowCompetencyCertificateIssuedDate,
            VesselCOBShowCompetencyCertificateIssuer,
            VesselCOBShowCompetencyCertificateOfficialNumber,
            VesselCOBShowDocumentationHTMLContent,
            VesselCOBShowHRReviewComment,
            VesselCOBShowHRReviewDate,
            VesselCOBShowHRReviewMarkId,
            VesselCOBShowMarinePulseApprovalStatement,
            VesselCOBShowMedCertCaptioning,
            VesselCOBShowMedCertCategoryName,
            VesselCOBShowMedCertLanguages,
            VesselCOBShowMedCertRestriction,
            VesselCOBShowTalentIDLastInterview,
            VesselCOBShowTalentIDLastPreSeaStudy,
            VesselCOBShowTalentIDLastPreSeaStudyResult,
            VesselCOBShowTalentIdentification,
            VesselCrewListPrint,
            VesselGeneral,
            VesselMasterSignatureCOB,
            VesselMasterSignatureCOBName,
            VesselTechnicalManagerSignatureCOB,
            VesselTechnicalManagerSignatureCOBName,
            VesselUseCustomCoverPage,
        }
        /// <summary>
        /// Defines VesselTrackerStatus
        /// </summary>
        public enum VesselTrackerStatus
        {
            /// <summary>
            /// Total
            /// </summary>
            [EnumValueData(Name = "Total", KeyValue = "Total")]
            Total = 0,

            /// <summary>
            /// NotActivatedByVessel
            /// </summary>
            [EnumValueData(Name = "Not Activated By Vessel", KeyValue = "GLAS00000108")]
            NotActivatedByVessel,

            /// <summary>
            /// ActivatedByVessel
            /// </summary>
            [EnumValueData(Name = "Activated By Vessel", KeyValue = "GLAS00000109")]
            ActivatedByVessel,

            /// <summary>
            /// InProgress
            /// </summary>
            [EnumValueData(Name = "In Progress", KeyValue = "GLAS00000112")]
            InProgress,

            /// <summary>
            /// Reported
            /// </summary>
            [EnumValueData(Name = "Reported", KeyValue = "GLAS00000110")]
            Reported,

        }
        /// <summary>
        /// Defines VesselTreeNode
        /// </summary>
        public enum VesselTreeNode
        {
            /// <summary>
            /// AllVessels
            /// </summary>
            [EnumValueData(Name = "All Vessels", KeyValue = "GLAS00000237")]
            AllVessels=0,

            /// <summary>
            /// Office
            /// </summary>
            [EnumValueData(Name = "Office", KeyValue = "GLAS00000238")]
            Office,

            /// <summary>
            /// Groups
            /// </summary>
            [EnumValueData(Name = "Groups", KeyValue = "GLAS00000239")]
            Groups,

            /// <summary>
            /// Clients
            /// </summary>
            [EnumValueData(Name = "Clients", KeyValue = "GLAS00000240")]
            Clients,

            /// <summary>
            /// Flag
            /// </summary>
            [EnumValueData(Name = "Flag", KeyValue = "GLAS00000241")]
            Flag,

            /// <summary>
            /// Vessel Type
            /// </summary>
            [EnumValueData(Name = "Vessel Type", KeyValue = "GLAS00000242")]
            VesselType,

            /// <summary>
            /// Status
            /// </summary>
            [EnumValueData(Name = "All Vessels", KeyValue = "GLAS00000243")]
            VesselStatusInManagement,
        }

        /// <summary>
        /// Statuses for vetting questions, each with a short code as its KeyValue. Every member has
        /// an explicit number from 0 to 4, so reordering them keeps each member's number, unlike
        /// VesselSpecificAttributeType. The codes are one or two characters, and they are a
        /// separate set from VettingStatusEnum, where "IP" and "C" are not used.
        /// </summary>
        public enum VettingQuestionsStatusEnum
        {
            /// <summary>
            /// This is 0, which is also default(VettingQuestionsStatusEnum). An unassigned field or
            /// a zeroed value of this type therefore reads as Pending, with code "P".
            /// </summary>
            [EnumValueData(Name = "Pending", KeyValue = "P")]
            Pending = 0,
            /// <summary>
            /// "IP" is the only two-letter code here besides "MR". Comparisons must match the whole
            /// code, because "IP" ends with the same letter as the code for Pending.
            /// </summary>
            [EnumValueData(Name = "In Progress", KeyValue = "IP")]
            InProgress = 1,
            /// <summary>
            /// "C" means Completed only in this enum. In VettingStatusEnum, Cancelled uses "CL" and
            /// no member uses "C", so a code must be read against the enum it came from.
            /// </summary>
            [EnumValueData(Name = "Completed", KeyValue = "C")]
            Completed = 2,
            /// <summary>
            /// This is 3, and the numbers stay contiguous from 0. Code that treats the numbers as a
            /// range (0 to 4) relies on no gaps being added.
            /// </summary>
            [EnumValueData(Name = "Failed", KeyValue = "F")]
            Failed = 3,
            /// <summary>
            /// This is the last member and has no trailing comma. A member added after it without
            /// an explicit number would get 5 by the language rule, carrying on the 0-based
            /// sequence.
            /// </summary>
            [EnumValueData(Name = "My Responsibility", KeyValue = "MR")]
            MyResponsibility = 4
        }

        /// <summary>
        /// Defines VettingStatusEnum
        /// </summary>
        public enum VettingStatusEnum
        {
            /// <summary>
            /// All
            /// </summary>
            [EnumValueData(Name = "All", KeyValue = "1")]
            All = 0,

            /// <summary>
            /// Requested
            /// </summary>
            [EnumValueData(Name = "Requested", KeyValue = "RE")]
            Requested = 1,

            /// <summary>
            /// ReadyForVetting
            /// </summary>
            [EnumValueData(Name = "Ready For Vetting", KeyValue = "RV")]
            ReadyForVetting = 2,

            /// <summary>
            /// VettingInProgress
            /// </summary>
            [EnumValueData(Name = "Vetting in Progress", KeyValue = "VP")]
            VettingInProgress = 3,

            /// <summary>
            /// PendingSignOff
            /// </summary>
            [EnumValueData(Name = "Pending Sign-Off", KeyValue = "PS")]
            PendingSignOff = 4,

            /// <summary>
            /// Approved
            /// </summary>
            [EnumValueData(Name = "Approved", KeyValue = "A")]
            Approved = 5,

            /// <summary>
            /// Rejected
            /// </summary>
            [EnumValueData(Name = "Rejected", KeyValue = "R")]
            Rejected = 6,

            /// <summary>
            /// Cancelled
            /// </summary>
            [EnumValueData(Name = "Cancelled", KeyValue = "CL")]
            Cancelled = 7,

            /// <summary>
            /// RequestIncomplete
            /// </summary>
            [EnumValueData(Name = "Request Incomplete", KeyValue = "RI")]
            RequestIncomplete = 8
        }
    }
}
