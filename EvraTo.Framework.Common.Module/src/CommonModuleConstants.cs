/*
 * Gathers the string keys, display captions, dialog titles, resource names, format templates and
 * numeric bounds that other framework code refers to by name instead of repeating literals. There
 * is no logic, no method and no instance state; callers only read the values and compare, format
 * or display them. Most members are const, so their values are copied into each consuming assembly
 * at compile time, and a change takes effect there only after that assembly is rebuilt. The few
 * static fields are instead read from this class at run time and can be reassigned by any code
 * that references them.
 */
namespace EvraTo.Framework.Common.Module
{
    /// <summary>
    /// Defines all constants used in framework module
    /// </summary>
    public static class CommonModuleConstants
    {
        /// <summary>
        /// Display texts for assigning and editing a wage scale, used exactly as written; as
        /// consts, a changed wording reaches callers only once they are recompiled.
        /// </summary>
        public const string AssignWageScale = "Assign Wage Scale";
        public const string EditWageScale = "Edit Wage Scale";

        #region Confirm Pop up Button Text

        /// <summary>
        /// Button captions for the confirmation popup; this class holds only the English words, so
        /// any other language has to come from somewhere else.
        /// </summary>
        public const string ConfirmPopupNoButtonText = "No";

        public const string ConfirmPopupYesButtonText = "Yes";
        #endregion

        /// <summary>
        /// Labels for ownership and client roles; any comparison against them must match spacing,
        /// case and the parenthesised suffix on MachineryMC exactly.
        /// </summary>
        public const string MachineryMC = "Machinery (MC)";
        public const string Owner = "Owner";
        public const string BeneficiaryOwner = "Beneficiary Owner";
        public const string RegisteredOwner = "Registered Owner";
        public const string EffectiveGroupClient = "Effective Group Client";

        /// <summary>
        /// Filter string in the Description|Pattern layout that standard file dialogs take: the
        /// part before the bar is the caption the user sees, the part after selects files ending in
        /// .xlsx.
        /// </summary>
        public const string ExcelFilesFilter = "Excel Worksheets|*.xlsx;";
        /// <summary>
        /// Static field rather than const: it is read from this class at run time, can be
        /// reassigned, and cannot appear where C# needs a constant expression, such as an attribute
        /// argument or a switch case label.
        /// </summary>
        public static string ExcelFilesExtensions = "*.xlsx";
        /// <summary>
        /// 10485760 is 10 × 1024 × 1024, i.e. 10 MiB; typed long so it compares directly with byte
        /// counts such as FileInfo.Length, which is also long.
        /// </summary>
        public const long MaxFileSizeInBytes = 10485760;

        #region Login Constants
        /// <summary>
        /// Fixed days-per-month divisor; if an int day count is divided by it, integer division
        /// truncates, so 90 days gives 3 months and 45 days gives 1.
        /// </summary>
        public const int DaysToMonthsConversion = 30;
        #endregion

        #region Help Desk
        public const string OfficeTitle = "Glasgow";
        #endregion

        #region Common Dialog Commands
        /// <summary>
        /// Keys like this one are matched character for character, so the string value, not the
        /// member name, is what has to agree wherever it is used.
        /// </summary>
        public const string CreateMemoView = "CreateMemoView";
        #endregion

        #region Tabs

        /// <summary>
        /// Unlike the const keys around it, this is a mutable static field, so its value is looked
        /// up at run time and cannot be used as a switch case label.
        /// </summary>
        public static string SelectedVesselToken = "SelectedVesselToken";

        #endregion

        public const string VesselResponsibility = "VesselResponsibility";
        #region Geomety Paths

        /// <summary>
        /// Each value names a geometry resource and must equal that resource's key exactly; several
        /// values differ from their member names, for example UnMapComponentsGeometry holds
        /// UnMapGeometry.
        /// </summary>
        public const string MapComponentGeometry = "MapGeometry";
        public const string UnMapComponentsGeometry = "UnMapGeometry";
        public const string HomepageGeometry = "HomepageGeometry";
        public const string RequisitionGeometry = "RequisitionGeometry";
        public const string WarehouseGeometry = "WarehouseGeometry";
        public const string FOGeometry = "FOGeometry";
        /// <summary>
        /// InvoiceSearchGeometry and SearchGeometry hold the same string, so both resolve to one
        /// resource; editing either value on its own would make them point at different resources.
        /// </summary>
        public const string InvoiceSearchGeometry = "SearchGeometry";
        public const string SearchGeometry = "SearchGeometry";
        public const string InvoiceComparatorGeometry = "InvoiceComparatorGeometry";
        public const string ManifestGeometry = "ManifestGeometry";
        public const string ArrowRightGeometry = "ArrowRightGeometry";
        public const string ConfigureRateScheduleGeometry = "ConfigureRateScheduleGeometry";
        public const string ConvertGeometry = "ConvertGeometry";
        public const string SupplierAttachGeometry = "SupplierAttachGeometry";

        public const string IssueGeometry = "IssueGeometry";
        public const string PurchasingChangeOrderStatusGeometry = "PurchasingChangeOrderStatusGeometry";
        public const string InspectionGeometry = "InspectionGeometry";
        public const string CheckGeometry = "CheckGeometry";
        public const string AuthorisedGeometry = "AuthorisedGeometry";
        public const string MarkAsIgnoredGeometry = "MarkAsIgnoredGeometry";
        public const string RejectJobGeometry = "RejectJobGeometry";
        public const string AuthorisationPendingGeometry = "AuthorisationPendingGeometry";
        public const string CloseGeometry = "CloseGeometry";
        public const string RollbackGeometry = "RollbackGeometry";
        public const string MergeGeometry = "MergeGeometry";
        public const string SplitGeometry = "SplitGeometry";
        public const string AccountLibraryGeometry = "AccountLibraryGeometry";
        public const string CopyGeometry = "CopyGeometry";
        public const string EditGeometry = "EditGeometry";
        /// <summary>
        /// UndoGeometry resolves to the resource named UndoJournalEntryGeometry, not to a key
        /// spelled like the member.
        /// </summary>
        public const string UndoGeometry = "UndoJournalEntryGeometry";
        public const string ClockGeometry = "ClockGeometry";
        public const string InvoiceAccrualGeometry = "InvoiceAccrualGeometry";
        public const string PrintGeometry = "PrintGeometry";
        public const string PlusGeometry = "PlusGeometry";
        public const string ViewGeometry = "ViewGeometry";
        public const string ExcelExportGeometry = "ExcelExportGeometry";
        public const string VesselGeometry = "VesselGeometry";
        public const string ReplicationToVesselGeometry = "ReplicationToVesselGeometry";
        public const string ContractGeometry = "ContractGeometry";

        /// <summary>
        /// A caption rather than a resource key, sitting among the geometry names; it is displayed
        /// as the single word View.
        /// </summary>
        public const string ViewDocumentLabel = "View";

        public const string SupplierDetachGeometry = "SupplierDetachGeometry";
        public const string MyGroupGeometry = "MyGroupGeometry";
        public const string ReportGeometry = "ReportGeometry";

        public const string RenewGeometry = "RenewGeometry";
        public const string ExclamationGeometry = "ExclamationGeometry";

        /// <summary>
        /// These five are plain keys despite sitting in the geometry region; ScheduleGeometry right
        /// after them is a geometry name again.
        /// </summary>
        public const string WorkActivityChanged = "WorkActivityChanged";
        public const string SelectedWorkActivity = "SelectedWorkActivity";
        public const string ChoosedVessel = "ChoosedVessel";
        public const string ActivityDescription = "ActivityDescription";
        public const string RiskAssessmentTyeChanged = "RiskAssessmentTyeChanged";
        public const string ScheduleGeometry = "ScheduleGeometry";
        #endregion


        #region Maintenance
        /// <summary>
        /// Abbreviated labels for six risk bands; the dots belong to the codes, so V.L and V.H are
        /// not equal to VL or VH in any comparison.
        /// </summary>
        public const string VeryLow = "V.L";
        public const string Low = "L";
        public const string Medium = "M";
        public const string Significant = "S";
        public const string VeryHigh = "V.H";
        public const string High = "H";

        /// <summary>
        /// These hold digits as strings, so they equal the text 3, 4 and 5 but never the integers;
        /// comparing with a number needs parsing first.
        /// </summary>
        public const string Likelihood = "3";
        public const string Severity = "4";
        public const string ResultantRiskFactor = "5";

        #endregion

        #region Memo Constants

        /// <summary>
        /// The message ends with a full stop that is part of the displayed text, while the key
        /// above it is a bare identifier with no spaces.
        /// </summary>
        public const string SaveMemoSuccessToken = "SaveMemoSuccessToken";
        public const string SaveMemoSuccessMessage = "Memo saved successfully.";
        #endregion

        #region Authorisation Change to Job

        /// <summary>
        /// The two title values are captions with spaced slashes, while SelectSystemArea and
        /// ChangedSystemArea are compact keys without spaces.
        /// </summary>
        public const string SelectSystemArea = "SelectSystemArea";
        public const string SelectSystemAreaTitle = "Select System Area / Component";
        public const string ChangeSystemAreaTitle = "Change System Area / Component";
        public const string ChangedSystemArea = "ChangedSystemArea";
        #endregion

        #region Requisition

        public const string CreateRequisition = "Create Requisition";
        public const string Edit = "Edit";

        #endregion

        #region Risk Assessment

        public const string AdditionalJobMapped = "AdditionalJobMapped";
        public const string AdditionalJobSelection = "AdditionalJobSelection";
        public const string RequisitionSelection = "RequisitionSelection";

        /// <summary>
        /// Ids in a fixed layout of four letters followed by eight digits; RecommendedPriorityId
        /// holds the same value as RecommendDoneId and SparePartTypeNotApplicable, so all three
        /// match one id.
        /// </summary>
        public const string RecommendedPriorityId = "GLAS00000005";
        public const string MustBeDonePriorityid = "GLAS00000004";
        public const string AddDocument = "AddDocument";
        #endregion

        #region vessel specific common variable
        /// <summary>
        /// Five captions whose text starts with its level number and a full stop; because each
        /// starts with a single digit, sorting them as text keeps the order 1 through 5.
        /// </summary>
        public const string RiskLevel1 = "1. Low Risk : Acceptable";
        public const string RiskLevel2 = "2. Low to Medium : Acceptable - Action should be considered";
        public const string RiskLevel3 = "3. Medium Risk : Action required";
        public const string RiskLevel4 = "4. Medium to High : Action required";
        public const string RiskLevel5 = "5. High Risk : Unacceptable";
        /// <summary>
        /// Same value as RecommendedPriorityId, so either name matches that id.
        /// </summary>
        public const string RecommendDoneId = "GLAS00000005";

        /// <summary>
        /// Caption and geometry pairs that line up by name: RemoveLabel with RemoveGeometry and
        /// DeleteLabel with DeleteGeometry.
        /// </summary>
        public const string RemoveLabel = "Remove";
        public const string DeleteLabel = "Delete";
        public const string RemoveGeometry = "RemoveGeometry";
        public const string DeleteGeometry = "DeleteGeometry";
        #endregion

        #region VRM Common Screen

        public const string BudgetGeometry = "BudgetGeometry";
        public const string ReliefHistoryGeometry = "ReliefHistoryGeometry";
        public const string AvailableSEP = "AvailableSEP";
        public const string SEPSelection = "SEPSelection";
        public const string OperationManualSelection = "OperationManualSelection";
        public const string SafetyCardSelection = "SafetyCardSelection";
        public const string IsJobMapped = "IsJobMapped";
        #endregion

        #region SEP Common Values

        /// <summary>
        /// Short type codes that make up the whole value; SEP, OP and SG have to be matched
        /// exactly, including case.
        /// </summary>
        public const string ShipboardEmergencyPlan = "SEP";
        public const string OperationalManual = "OP";
        public const string SafetyCards = "SG";
        #endregion

        #region Vessel Database Format
        #region Vessel details common fields
        public const string SelectedSparePartList = "SelectedSparePartList";

        /// <summary>
        /// Each LowerLimit and UpperLimit pair bounds one vessel detail field; for example the
        /// crane load range spans 1 to 999 and the grab range 1 to 100. Whether an end is inclusive
        /// depends on the comparison the caller writes.
        /// </summary>
        public const int SafeWorkingLoadPerCraneLowerLimit = 1;
        public const int SafeWorkingLoadPerCraneUpperLimit = 999;

        public const int SafeWorkingLoadPerGrabLowerLimit = 1;
        public const int SafeWorkingLoadPerGrabUpperLimit = 100;

        public const int CargoCapacityLowerLimit = 1;
        /// <summary>
        /// 250000 fits easily in int, whose maximum is 2147483647.
        /// </summary>
        public const int CargoCapacityUpperLimit = 250000;

        public const int GrainsLowerLimit = 1;
        public const int GrainsUpperLimit = 999999;

        public const int BaleLowerLimit = 1;
        public const int BaleUpperLimit = 999999;

        /// <summary>
        /// Length and breadth start at 10, unlike most pairs here, which start at 1; an entry of 5
        /// therefore falls below both.
        /// </summary>
        public const int LengthLowerLimit = 10;
        public const int LengthUpperLimit = 200;

        public const int BreadthLowerLimit = 10;
        public const int BreadthUpperLimit = 100;

        public const int VolumeLowerLimit = 1;
        public const int VolumeUpperLimit = 100000;

        public const int BarrelsLowerLimit = 1;
        /// <summary>
        /// 999999999 has nine digits and is still below int.MaxValue (2147483647), so it stays an
        /// int; one more 9 would no longer fit in int.
        /// </summary>
        public const int BarrelsUpperLimit = 999999999;

        /// <summary>
        /// The double literals are cast to float because a float constant cannot take a double
        /// implicitly; 0.0001 and 1.9999 are stored as the nearest float values, so exact equality
        /// tests may differ slightly from the written decimals.
        /// </summary>
        public const float SpecificGravityLowerLimit = (float)0.0001;
        public const float SpecificGravityUpperLimit = (float)1.9999;

        public const int DeckCapacityLowerLimit = 1;
        public const int DeckCapacityUpperLimit = 5000;

        public const int DeckAreaLowerLimit = 1;
        public const int DeckAreaUpperLimit = 8000;

        public const int DeckStrengthLowerLimit = 1;
        public const int DeckStrengthUpperLimit = 100;

        public const int NumberOfCabinLowerLimit = 1;
        public const int NumberOfCabinUpperLimit = 3000;

        public const int NumberOfPassengerLowerLimit = 1;
        public const int NumberOfPassengerUpperLimit = 7000;

        /// <summary>
        /// Container counts allow 0 as their lower bound, as do reefer plugs, whereas cabin,
        /// passenger and deck counts start at 1.
        /// </summary>
        public const int Contain20LowerLimit = 0;
        public const int Contain20UpperLimit = 10000;

        public const int Contain40LowerLimit = 0;
        public const int Contain40UpperLimit = 10000;

        public const int Contain45LowerLimit = 0;
        public const int Contain45UpperLimit = 10000;

        public const int ReeferPlugsLowerLimit = 0;
        public const int ReeferPlugsUpperLimit = 500;

        /// <summary>
        /// Same ranges as NumberOfCabin and NumberOfPassenger above, 1 to 3000 and 1 to 7000; they
        /// are separate constants, so changing one pair leaves the other unchanged.
        /// </summary>
        public const int NoOfCabinLowerLimit = 1;
        public const int NoOfCabinUpperLimit = 3000;

        public const int NoOfManifoldsLowerLimit = 1;
        public const int NoOfManifoldsUpperLimit = 12;

        public const int NoOfPassengerLowerLimit = 1;
        public const int NoOfPassengerUpperLimit = 7000;

        public const int NoOfDeckLowerLimit = 1;
        public const int NoOfDeckUpperLimit = 20;

        public const int HeightFromDeckLowerLimit = 1;
        public const int HeightFromDeckUpperLimit = 99;

        public const int DistancFromMidshiftLowerLimit = 1;
        public const int DistancFromMidshiftUpperLimit = 300;
        #endregion
        #endregion

        #region Hazard Values 
        /// <summary>
        /// Two origin keys followed by two component dialog titles; only the titles contain spaces.
        /// </summary>
        public const string HSEStepOrigin = "HSEStepOrigin";
        public const string AdditionalJobOrigin = "AdditionalJobOrigin";
        public const string SelectComponentTitle = "Select Component";
        public const string ChangeComponentTitle = "Change Component";
        #endregion

        #region HAZ/OCC Fleet Summary Report - Date Constants
        /// <summary>
        /// Date range lengths stored as bare counts; the unit is not part of the value, so 12 and 3
        /// carry meaning only through the code that uses them.
        /// </summary>
        public const int HazOccDateRange = 12;
        public const int HazOccAnalDateRange = 3;
        public const int PSCRiskAnalDateRange = 3;
        public const int InspFleetVisitSummCargoVesselDateRange = 12;
        public const int SIREAnalDateRange = 12;
        #endregion
        #region Risk Assessment Impact Constant
        /// <summary>
        /// NoImpact is an id in the same letters-and-digits layout as the priority ids, while
        /// MappedToJob and MappedToComponent are plain words, so the three cannot stand in for one
        /// another.
        /// </summary>
        public const string NoImpact = "GLAS00000050";
        public const string MappedToJob = "Job";
        public const string MappedToComponent = "Component";
        #endregion

        #region Authorisation

        public const string ApproverRequired = "ApproverRequired";

        public const string GenericApproverRequired = "GenericApproverRequired";

        #endregion

        #region Rounds - Template, job updation

        /// <summary>
        /// Three distinct keys; HdmRoundsJobChangedToken differs from RoundsJobChangedToken only by
        /// its prefix, so matching on one never matches the other.
        /// </summary>
        public const string RoundsJobChangedToken = "RoundsJobChangedToken";

        public const string HdmRoundsJobChangedToken = "HdmRoundsJobChangedToken";

        public const string CertificateJobChangedToken = "CertificateJobChangedToken";

        #endregion
        #region Hierarchy
        public const string HierarchyExplorerPopupTitle = "Hierarchy Explorer";

        #endregion

        #region Account
        /// <summary>
        /// Geometry names for account screens; here each value is spelled exactly like its member
        /// name.
        /// </summary>
        public const string CloneGeometry = "CloneGeometry";
        public const string ItalianFlagGeometry = "ItalianFlagGeometry";
        public const string NonItalianFlagGeometry = "NonItalianFlagGeometry";
        public const string TravelPortAgencyGeometry = "TravelPortAgencyGeometry";
        public const string BudgetAssumptionGeometry = "BudgetAssumptionGeometry";
        public const string JuniorOfficerGeometry = "JuniorOfficerGeometry";
        public const string OtherCrewCostGeometry = "OtherCrewCostGeometry";
        public const string PublishedWageScaleGeometry = "PublishedWageScaleGeometry";
        public const string SeniorOfficerGeometry = "SeniorOfficerGeometry";
        public const string CrewRatingsGeometry = "CrewRatingsGeometry";
        public const string WageScaleTypeGeometry = "WageScaleTypeGeometry";
        #endregion

        #region Common SolmeLix Navigation Constants

        public const string ScheduledContractActionPerformedToken = "ScheduledContractActionPerformedToken";

        #region Navigation Actions
        /// <summary>
        /// Key to navigate in new tab.
        /// </summary>
        public const string NavigateNew = "VGRP00000001";

        /// <summary>
        /// Key to navigate in existing tab.
        /// </summary>
        public const string NavigateExisting = "VGRP00000002";

        /// <summary>
        /// Key to navigate in dialog.
        /// </summary>
        public const string NavigateDialog = "VGRP00000003";
        #endregion

        #endregion

        #region Invoice charter header
        /// <summary>
        /// A key, not a flag: being a string, it carries no true or false value by itself.
        /// </summary>
        public const string IsFromFinanceModule = "IsFromFinanceModule";
        #endregion

        #region Attachments and Links

        /// <summary>
        /// Attachment and link captions and titles; RefreshAttachments is the only key among them,
        /// the rest are display text.
        /// </summary>
        public const string AddAttachmentsTitle = "Add Attachments";

        public const string EditAttachmentTitle = "Edit Attachment";

        public const string RefreshAttachments = "RefreshAttachments";

        public const string AddLinkTitle = "Add Link";

        public const string EditLinkTitle = "Edit Link";

        public const string LinkLabel = "Link";

        public const string DocumentLabel = "Document";

        #endregion
        #region Grid Toolbar Geometry

        /// <summary>
        /// Ellipse sizes for toolbar geometries, typed double, ranging from 15 for Edit to 18 for
        /// Print; each icon has its own constant, so one size can change without affecting the
        /// others.
        /// </summary>
        public const double EllipseSizePlusGeometry = 17;
        public const double EllipseSizeEditGeometry = 15;
        public const double EllipseSizeDeleteGeometry = 16;
        public const double EllipseSizePrintGeometry = 18;
        #endregion

        #region Finance

        public const string TokenForAuxSelection = "TokenForAuxSelection";

        #endregion
        #region Invoice Constants
        public const string IdentifierString = "Identifier";
        public const string ShortCodeString = "Short Code";
        /// <summary>
        /// Single uppercase letter P; under ordinal comparison it matches only that letter, not
        /// lowercase p.
        /// </summary>
        public const string InvoiceHeaderOrigin = "P";
        /// <summary>
        /// Caps of 2000 documents per download and 100 selected accounts; both are int, well inside
        /// its range.
        /// </summary>
        public const int MaxInvoiceDocumentDownloadCount = 2000;
        public const string CreditLinesAdvance = "Credit Lines of Advance";
        public const string InvoiceLines = "Invoice Lines";
        public const int AccountSelectionLimit = 100;

        #region Invoice grid columns
        #region Invoice Search Grid Columns

        /// <summary>
        /// Column identifiers whose values must match the grid's column names exactly, including
        /// case.
        /// </summary>
        public const string CoyId = "CoyId";
        public const string InvoiceDate = "InvoiceDate";
        public const string InvoiceVoucher = "InvoiceVoucher";

        #endregion
        #region Outstanding Order Grid Columns
        public const string OrderNumber = "OrderNumber";

        #endregion

        #region InvoiceComparator Search strings
        public const string JournalTypeIsCreditInvoice = "JournalTypeIsCreditInvoice";
        #endregion

        #region Invoice voucher types
        /// <summary>
        /// INV-prefixed members hold values without that prefix: INVSupplierId is SupplierId and
        /// INVCurrency is InvoiceCurrency.
        /// </summary>
        public const string InvoiceId = "InvoiceId";
        public const string SupplierReferenceNumber = "SuuplierReferenceNumber";
        public const string DocumentId = "DocumentId";
        public const string Amount = "Amount";
        public const string INVSupplierId = "SupplierId";
        public const string INVSupplierName = "SupplierName";
        public const string INVCurrency = "InvoiceCurrency";
        public const string IsFreightOrder = "IsFreightOrder";
        #endregion

        #endregion
        #endregion

        #region Download Icon Geometry
        /// <summary>
        /// DownloadGeometry is a resource name; the four entries after it are display captions.
        /// </summary>
        public const string DownloadGeometry = "DownloadGeometry";
        public const string DownloadDocumentsLabel = "Download Documents";
        public const string ViewHistoryLabel = "View History";

        public const string ViewCharter = "View Charter";
        public const string ViewVoyage = "View Voyage";
        #endregion

        #region ShipSure

        public const string Shipsure = "Shipsure";

        public const string ShipSureIconGeometry = "ShipSureIconGeometry";

        #endregion

        #region CommonConstants

        public const string AccountingCompanyStatusCode = "AccountingCompanyStatusCode";

        #endregion

        #region Estimated TimeLine

        /// <summary>
        /// Distance-to-go range 0 to 100000; because the lower bound is 0, a distance of zero lies
        /// inside the range.
        /// </summary>
        public const int DistanceToGoLowerLimit = 0;
        public const int DistanceToGoUpperLimit = 100000;
        #endregion

        #region Dynamic Rows Deletion
        /// <summary>
        /// Row count bounds for the cargo tank capacity table: at least 1 row and at most 36.
        /// </summary>
        public const int MinimumRowsCargoTankCapacity = 1;
        public const int MaximumRowsCargoTankCapacity = 36;
        #endregion Dynamic Rows Deletion

        #region Requisition Log
        public const string RefreshRequisitionLogToken = "RefreshRequisitionLogToken";
        #endregion

        #region Port Call Dates
        /// <summary>
        /// Display names of port call dates; the Const suffix is only part of the member names, not
        /// of the values.
        /// </summary>
        public const string UnberthedDateConst = "Unberthed date";
        public const string BerthedDateConst = "Berthed date";
        public const string EospDateConst = "EOSP date";
        public const string FaopDateConst = "FAOP date";
        #endregion

        #region Vessel Design Parameters
        /// <summary>
        /// Human-readable parameter names with only the first word capitalised; comparisons against
        /// them must keep that casing.
        /// </summary>
        public const string NumberOfMainEngine = "Number of main engine";
        public const string NumberOfFreshWaterGenerator = "Number of fresh water generator";
        public const string NumberOfTurboGenerator = "Number of turbo generator";
        public const string NumberOfShaftGenerator = "Number of shaft generator";
        public const string NumberOfDieselGenerator = "Number of diesel generator";
        public const string NumberOfBoilerGenerator = "Number of boiler generator";
        public const string NumberOfIncinerationGenerator = "Number of incineration generator";
        public const string NumberOfIGS = "Number of inert gas plant";
        public const string DesignConsumption = "Design consumption";
        public const string DesignconsumptionSpeed = "Design consumption speed";
        public const string ServiceConsumption = "Service consumption";
        public const string ServiceConsumptionSpeed = "Service consumption speed";
        public const string MeanPitch = "Mean pitch";
        public const string SummerDraft = "Summer draft";
        public const string TropicalDraft = "Tropical draft";
        public const string MCR = "MCR";
        public const string MCRRPM = "MCR rpm";
        public const string NCR = "NCR";
        public const string NCRRPM = "NCR rpm";
        public const string ElectricalLoad = "Electrical load";

        /// <summary>
        /// Caps for design parameters: 99999 in general, speed 1 to 99, rpm and consumption up to
        /// 999, electrical load up to 9999. Each cap is the largest number of its digit count, so
        /// inputs are limited to 5, 2, 3 or 4 digits.
        /// </summary>
        public const int VesselDesignParameterMaxValue = 99999;
        public const int VesselDesignParameterMinSpeed = 1;
        public const int VesselDesignParameterMaxSpeed = 99;
        public const int VesselDesignParameterMaxRpmAndCons = 999;
        public const int VesselDesignParameterElectricalLoad = 9999;
        /// <summary>
        /// Draft bounds are float and the minimum 0.001 excludes zero; float keeps about seven
        /// significant digits, so 9999.999f is held only approximately, and it is separate from the
        /// decimal MeanPitch limits further down.
        /// </summary>
        public const float VesselMinDraftValue = 0.001f;
        public const float VesselMaxDraftValue = 99f;
        public const float PropellerMeanPitchMaxValue = 9999.999f;

        /// <summary>
        /// Keys whose values match their member names.
        /// </summary>
        public const string BallastChanged = "BallastChanged";
        public const string LoadedChanged = "LoadedChanged";
        #endregion

        #region Cargo Unit Conversion
        /// <summary>
        /// Short event codes; the dots are part of E.O.S.P. and F.A.O.P., which differ from the
        /// spelled-out EospDateConst and FaopDateConst texts above.
        /// </summary>
        public const string ETA = "ETA";
        public const string ETD = "ETD";
        public const string ETS = "ETS";
        public const string EOSP = "E.O.S.P.";
        public const string FAOP = "F.A.O.P.";
        public const string ETB = "ETB";
        public const string BTHD = "BTHD";
        public const string DestinationChanged = "Destination Changed";
        public const string ETDBRTH = "ETD BRTH";
        public const string UNBTHD = "UNBTHD";
        #endregion
        #region Estimated Unberthed and Unberthed Date
        /// <summary>
        /// The value drops the Constant suffix that the member name carries.
        /// </summary>
        public const string SelectedItemChangedConstant = "SelectedItemChanged";
        public const string VesselId = "VesselId";
        #endregion

        #region Cargo Operation
        /// <summary>
        /// Uppercase phrases matched exactly; ACT is a separate short code.
        /// </summary>
        public const string SeaPassageLoaded = "SEA PASSAGE LOADED";
        public const string SeaPassageBallast = "SEA PASSAGE BALLAST";
        public const string ACT = "ACT";
        #endregion

        #region Voyage Report
        /// <summary>
        /// A pack URI of the kind WPF uses, pointing at the Images/Hazard folder inside a
        /// referenced resource assembly; it ends with a slash, so appending a file name such as
        /// name.png gives a complete resource URI.
        /// </summary>
        public const string HazardImageResourcePath = "pack://application:,,,/EvraTo.Framework.Resource;component/Images/Hazard/";
        #endregion Voyage Report

        #region Orders and Aged Days
        /// <summary>
        /// Both 60 and 61 are defined, so code can use either as a boundary directly rather than
        /// writing AgedDays60 + 1.
        /// </summary>
        public const string OrderVoucher = "ORDER";
        public const int AgedDays30 = 30;
        public const int AgedDays60 = 60;
        public const int AgedDays61 = 61;
        public const int AgedDays90 = 90;
        public const string TokenForFixedAssetLookupSelection = "TokenForFixedAssetLookupSelection";
        #endregion

        #region Report Location Labels
        public const string YardNameReportLocationLabel = "Yard Name";
        public const string SpecifyReportLocationLabel = "Specify";
        public const string RivernameReportLocationLabel = "Rivername";
        public const string CanalNameReportLocationLabel = "Canal Name";
        public const string InstallationNameRefReportLocationLabel = "Installation Name/Ref";
        #endregion

        #region Work Order
        /// <summary>
        /// Stock cap of six nines, the largest six-digit number.
        /// </summary>
        public const int MaximumStock = 999999;
        /// <summary>
        /// Shown as-is; it has no placeholders, so no formatting is needed before display.
        /// </summary>
        public const string RescheduleImportantNote = "Selected Work order has a reschedule request. It will modify the reschedule request if you change the interval in setup.";
        /// <summary>
        /// Prefix ending in an underscore: appending 42 gives TempSWOId_42.
        /// </summary>
        public const string TempSWOId = "TempSWOId_";
        /// <summary>
        /// Stops before the closing bracket, so a prefix test matches both &lt;!DOCTYPE html&gt;
        /// and forms with text after html.
        /// </summary>
        public const string HTMLStartString = "<!DOCTYPE html";
        #endregion

        #region Upload Template Columns
        /// <summary>
        /// Column header texts; Formula and Value are single words, the allotment headers include
        /// parenthesised suffixes.
        /// </summary>
        public const string Formula = "Formula";
        public const string Value = "Value";

        public const string AllotmentFixed = "Allotment (Fixed)";
        public const string AllotmentExtra = "Allotment (Extra)";
        public const string PaymentCard = "Payment Card";
        #endregion

        #region ExpandAllDropdown
        /// <summary>
        /// FolderGeometry here holds TreeFolderGeometry, whereas DocumentFolderGeometry further
        /// down holds FolderGeometry; the two refer to different resources.
        /// </summary>
        public const string FolderGeometry = "TreeFolderGeometry";
        public const string DocumentGeometry = "DocumentGeometry";

        //Reports Management Geometries
        public const string MyReportsGeometry = "MyReportsGeometry";
        public const string OtherReportGeometry = "OtherReportsGeometry";
        /// <summary>
        /// RunReportGeometry reuses the resource named ApprovalToProceedGeometry rather than a key
        /// of its own name.
        /// </summary>
        public const string RunReportGeometry = "ApprovalToProceedGeometry";
        #endregion

        #region Risk Assessment Hazard Constants
        /// <summary>
        /// Titles with spaces for display, followed by keys without spaces for matching.
        /// </summary>
        public const string AdditionalJobHazards = "Additional Job Hazards";
        public const string AddHazardTitle = "Add Hazard";
        public const string EditHazardTitle = "Edit Hazard";
        public const string HazardAdded = "HazardAdded";
        public const string HazardEdited = "HazardEdited";
        public const string MapGenericRiskAssessment = "MapGenericRiskAssessment";
        #endregion

        #region Operational Risk

        /// <summary>
        /// Two refresh keys: the longer one differs by its suffix, so matching on one never matches
        /// the other.
        /// </summary>
        public const string RefreshLandingBasketCountToken = "RefreshLandingBasketCountToken";

        public const string SearchEntityServiceTitle = "Search Entity Service";
        public const string CreateLandingFormToken = "CreateLandingFormToken";

        public const string AddItemsFromBasket = "AddItemsFromBasket";
        public const string RefreshLandingBasketCountAndMoveToBasketToken = "RefreshLandingBasketCountAndMoveToBasketToken";
        public const string RollAndClearGeometry = "RollAndClearGeometry";

        #endregion Operational Risk

        #region ESLog Request For Quote
        /// <summary>
        /// Keys whose values match their member names.
        /// </summary>
        public const string FurtherControlMeasureAdded = "FurtherControlMeasureAdded";
        public const string SafetyPrecautionsSaved = "SafetyPrecautionsSaved";
        #endregion

        #region Voyage estimation wage cost formula
        /// <summary>
        /// Factors used in the wage cost formula, all double, so arithmetic with them is floating
        /// point even when combined with int counts: 3500, 200, 20, 200 and 2000. EscalationFactor
        /// and PenaltyFactor both equal 200 but are separate, so either can change alone.
        /// </summary>
        public const double RecruitmentFactor = 3500;

        public const double EscalationFactor = 200;

        public const double ExperienceFactor = 20;

        public const double PenaltyFactor = 200;

        public const double PairedSeafarerMultipleValue = 2000;

        #endregion

        #region Inspection
        /// <summary>
        /// Mostly dialog titles with spaces, mixed with keys such as TokenForGridSelection and the
        /// three Source values.
        /// </summary>
        public const string TokenForGridSelection = "TokenForGridSelection";
        public const string AddTemplateTitle = "Add Template";
        public const string EditTemplateTitle = "Edit Template";
        public const string SubSectionMapSystemArea = "Sub Section";
        public const string SubSectionImportFromHierarchy = "Import from Hierarchy";
        public const string AddQuestion = "Add Question";
        public const string EditQuestion = "Edit Question";
        public const string PerformanceIndexApplicableToken = "PerformanceIndexApplicableToken";
        public const string ChildRatingCommentSource = "ChildRatingComment";
        public const string TextAnswerSource = "TextAnswer";
        public const string AnswerCommentSource = "AnswerComment";
        public const string RefreshCoverPhotograph = "RefreshCoverPhotograph";
        public const string AddUserDefinedList = "Add User Defined List";
        public const string EditUserDefinedList = "Edit User Defined List";
        public const string ViewQuestionDetail = "View Question Detail";
        public const string DownloadInspectionPhotographHeader = "Download Inspection Photograph(s) & documents(s)";
        /// <summary>
        /// Composite format string: string.Format with 5 yields Are you sure you want to download 5
        /// photograph(s) &amp; documents(s)?
        /// </summary>
        public const string DownloadInspectionPhotographConfirmMessage = "Are you sure you want to download {0} photograph(s) & documents(s)?";
        public const string DependentSuperNumerariesRequired = "SuperNumeraries Required";
        /// <summary>
        /// 366 is the day count of a leap year, the larger of the two possible year lengths.
        /// </summary>
        public const int DaysInYear = 366;
        public const int SupplierFeedbackDateRangeInYear = 2;
        /// <summary>
        /// Text length caps of 512 for PO text and 80 per invoice address line, as counts
        /// comparable with string.Length.
        /// </summary>
        public const int POTextMaxLength = 512;
        public const int InvoiceAddressLineMaxLength = 80;
        public const string ObservationDateTimeChanged = "ObservationDateTimeChanged";
        #endregion

        #region Spare Allocation
        /// <summary>
        /// {0} is filled by string.Format, for example with a due date text; the rest of the note
        /// is fixed.
        /// </summary>
        public const string BlockSpareImportantNote = "Please select the spares you would like to allocate for this Work Order which is due on {0}. The Required Quantity will be stored as a request and highlight on other Work Orders which can consume these spares. ROB is not updated by this action.";
        public const string BlockedSpareDetailImportantNote = "Selected Spare part is allocated on following Work Orders. Current work order is highlighted green color.";
        public const string AllocateSpareGeometry = "AllocateSpareGeometry";
        public const string DefectDrydockNote = "The following are the list of open defects which are planned for \"Dry Dock\".";
        /// <summary>
        /// {0} and {1} take the start and end of the received-date window, in that order.
        /// </summary>
        public const string OrderDeliveryDrydockNote = "The following are the list of all open orders or received (between {0} and {1}) where the Requisition/Order is applicable for \"Dry Dock\".";
        public const string SpareForecastGeometry = "SpareForecastGeometry";
        /// <summary>
        /// Same id value as RecommendedPriorityId and RecommendDoneId.
        /// </summary>
        public const string SparePartTypeNotApplicable = "GLAS00000005";
        public const string BadWeatherGeometry = "BadWeatherGeometry";
        #endregion

        #region Requistion
        /// <summary>
        /// Every member in this region is a static field, not const: values are read from this
        /// class at run time, can be reassigned by other code, and the ints cannot serve as case
        /// labels.
        /// </summary>
        public static string CopyDecriptionToken = "CopyDecriptionToken";

        /// <summary>
        /// Defaults are 10 running hours, 1000 revolutions and 1 event; maximums are 750 hours
        /// (999999 for PPMAdmin), 700 events and 3800000 revolutions, all within int range.
        /// </summary>
        public static int DefaultRunningHours = 10;

        public static int DefaultRevolutions = 1000;

        public static int DefaultEvents = 1;

        public static int MaximumRunningHours = 750;

        public static int PPMAdminMaximumRunningHours = 999999;

        public static int MaximumEvents = 700;

        public static int MaximumRevolutions = 3800000;

        public static string CopyFromCatalogAction = "Copy From Catalog";

        public static string CopyFromPartsInventoryAction = "Copy From Parts";

        public static string CopyFromVesselInventoryAction = "Load From Vessel Inventory";

        #endregion

        #region Position and Dimension Limits
        /// <summary>
        /// All bounds are decimal, so decimal inputs compare exactly: 59.99 is the largest minutes
        /// value and 60 exceeds it. The shared lower bound 0 puts negative degrees below range.
        /// </summary>
        public const decimal PositionLowerLimit = 0m;
        public const decimal LongitudeDegreesUpperLimit = 180m;
        public const decimal LattitudeDegreesUpperLimit = 90m;
        public const decimal MinutesUpperLimit = 59.99m;
        public const decimal MeanPitchLowerLimit = 0.1m;
        public const decimal MeanPitchUpperLimit = 9.999m;
        /// <summary>
        /// A mutable static id string in the letters-and-digits layout, placed among decimal
        /// limits.
        /// </summary>
        public static string OtherID = "GLAS00000040";
        public const decimal ClearHeightLowerLimit = 0.01m;
        /// <summary>
        /// 9999999999999999.99 has 18 significant digits, well within decimal's 28 to 29, so it is
        /// stored exactly.
        /// </summary>
        public const decimal ClearHeightUpperLimit = 9999999999999999.99m;
        #endregion

        #region Agent detail 

        public const string CopyAgentDetail = "CopyAgentDetail";

        #endregion

        #region Bulk Purchase

        /// <summary>
        /// Field labels with spaces; OtherLabelText is the single word Other.
        /// </summary>
        public const string RFQNoLabelText = "RFQ No. Reference If Any";

        public const string InvoiceNoLabelText = "Inv No. Reference If Any";

        public const string OtherLabelText = "Other";

        #endregion
        #region ExpandAllDropdown
        /// <summary>
        /// Despite the region name, this member is a module name.
        /// </summary>
        public const string ProcurementModuleName = "ProcurementMaintenance";
        #endregion

        #region Manual ROBs
        public const string AddBilgeSludgeEventToken = "AddBilgeSludgeEventToken";
        #endregion

        #region Incoming Invoices
        /// <summary>
        /// VixInclusionReason holds ViXReasonOfInclusion, with a capital X that must be kept in
        /// case-sensitive matching.
        /// </summary>
        public const string VixInclusionReason = "ViXReasonOfInclusion";
        public const string OrderStatus = "OrderStatus";
        public const string OrderStatusId = "OrderStatusId";
        public const string EntityPoOrderLookup = "Entity PO Order Lookup";
        #endregion

        #region ICP Common Geometry
        public const string ShieldGeometry = "ShieldGeometry";
        public const string ConfigurationGeometry = "ConfigurationGeometry";
        #endregion

        #region Spare Parts Inventory
        public const string UpGeometry = "UpGeometry";
        public const string DownGeometry = "DownGeometry";
        #endregion

        public const string AttachmentGeometry = "AttachmentGeometry";
        #region Company Rating

        /// <summary>
        /// Lookup title with spaces, not a key.
        /// </summary>
        public const string VesLookupMultiSelect = "Vessel Lookup Multi Select";
        #endregion

        #region Business Intelligence

        /// <summary>
        /// Uppercase INVHEADER is a different value from VesInvHeader further down, which uses
        /// mixed case.
        /// </summary>
        public const string invHeader = "INVHEADER";

        #endregion

        #region Steelwire Request

        /// <summary>
        /// The upper bounds are integer literals converted to float; float cannot hold every
        /// integer that large, so the stored value is the nearest float rather than exactly 10^16.
        /// The lower bounds use the same double-to-float cast as the specific gravity limits.
        /// </summary>
        public const float UniformLoadLowerLimit = (float)0.01;
        public const float UniformLoadUpperLimit = 10000000000000000;


        public const float AxleLoadLowerLimit = (float)0.01;
        public const float AxleLoadUpperLimit = 10000000000000000;

        public const float CarDeckAreaLowerLimit = (float)0.01;
        public const float CarDeckLoadUpperLimit = 10000000000000000;
        #endregion

        #region Enclosed space entry permit
        public const string OnSelectedDimensionValueChange = "OnSelectedDimensionValueChange";
        #endregion

        #region Document Management
        public const string TechnicalDefectReportWorkDone = "TechnicalDefectReportWorkDone";
        #endregion

        #region TextFiles Filter
        /// <summary>
        /// Same Description|Pattern layout as ExcelFilesFilter, selecting .txt files;
        /// TextFilesExtensions is again a static field.
        /// </summary>
        public const string TextFilesFilter = "Text Worksheets|*.txt;";
        public static string TextFilesExtensions = "*.txt";

        /// <summary>
        /// A JavaScript expression kept as text: it looks up the element with id profile and passes
        /// it to formDataToObject, so it works only in a page that defines that function and has
        /// such an element.
        /// </summary>
        public const string formDataToObject = "formDataToObject(document.getElementById('profile'))";

        #endregion

        #region Procurement Contract
        /// <summary>
        /// The value is the single word Purchasing.
        /// </summary>
        public const string PurchasingAreaConstantCpntract = "Purchasing";
        #endregion

        #region ATC Code Lookup
        public const string AlphanumericTaxCodeLookup = "ATC Code Lookup";
        public const string ChangeDueDateGeometry = "ChangeDueDateGeometry";
        #endregion

        #region NavigationTokens
        public const string Status = "Status";
        public const string Invoices = "Invoices";
        public const string AwaitingApprovalInvoiceType = "AwaitingApprovalInvoiceTypeEnum";
        #endregion

        #region Company Hierarchy
        public const string Owners = "Owners";
        public const string Intervessel = "Inter Vessel";
        #endregion

        #region Document Folder Geometry
        public const string DocumentFolderGeometry = "FolderGeometry";
        #endregion

        #region New Document Management Side

        public const string GroupLibrary = "Group Library";

        public const string GlobeGeometry = "GlobeGeometry";

        public const string Offices = "Offices";

        public const string OfficesGeometry = "OfficesGeometry";

        public const string Vessels = "Vessels";

        public const string MapDocumentFile = "MapDocumentFile";

        /// <summary>
        /// These three values start with a lowercase letter, unlike most keys here, so
        /// case-sensitive matching must keep the camel case.
        /// </summary>
        public const string DocumentTemplateId = "documentTemplateId";

        public const string ShipsureCompanyId = "shipsureCompanyId";

        public const string TemplateName = "templateName";

        #endregion

        #region Supsense points
        public const string Suspense = "Suspense";
        #endregion
        #region Map certificates with job
        public const string MapCertificatesWithJob = "MapCertificatesWithJob";
        #endregion

        #region ISGOTT tool & Jigs
        public const string ToolsAndJigsRequiredGeometry = "ToolsAndJigsRequiredGeometry";
        public const string CertificateAndTrainingRequiredGeometry = "CertificateAndTrainingRequiredGeometry";
        #endregion

        #region Voyage Off hire 

        public const string VoyageOffHireGeometry = "VoyageOffHireGeometry";
        /// <summary>
        /// ExpandGeometry holds a value spelled like its member name.
        /// </summary>
        public const string ExpandGeometry= "ExpandGeometry";

        #endregion

        #region Invoice Draft
        /// <summary>
        /// DraftGeometry resolves to the resource named DraftVouchersGeometry.
        /// </summary>
        public const string DraftGeometry = "DraftVouchersGeometry";
        #endregion 

        public const string VesInvHeader = "VesInvHeader";
        public const string RefreshPaymentCardStatus = "RefreshPaymentCardStatus";
        /// <summary>
        /// Lookup titles with spaces, used as display text.
        /// </summary>
        public const string ParentAccountingCompanyLookup = "Parent Accounting Company Lookup";
        public const string RelatedAccountingCompanyLookup = "Related Accounting Company Lookup";

        #region Accounting Company
        public const string ParentCompany = "Parent Company";
        #endregion
        #region Orders
        public const string RefreshOrderLine = "RefreshOrderLine";
        #endregion

        #region Component Library
        public const string ComponentImageEditorDialogTitle = "Component Image";
        /// <summary>
        /// {0} is filled with the size in KB: string.Format with 512 gives Maximum image size
        /// allowed is 512 KB.
        /// </summary>
        public const string ComponentImageMaxSizeMessage = "Maximum image size allowed is {0} KB";
        public const string RefreshImageDetail = "RefreshImageDetail";
        public const string RefreshItemsDetail = "RefreshItemsDetail";
        #endregion

        public const string ProjectCodeReport = "Project Code Analysis Report";
        public const string ActivateReportGeometry = "ActivateReportGeometry";
        public const string AccId = "AccId";
        public const string ChartDetail= "AccId";
        public const string ENTPurchOrder = "ENTPurchOrder";
        public const string Acccompany = "Acccompany";

        /// <summary>
        /// Field names for entity purchase order data; each value here matches its member name.
        /// </summary>
        public const string EpoOrderNo = "EpoOrderNo";
        public const string EpoOrderName = "EpoOrderName";
        public const string EpoDateEntered = "EpoDateEntered";
        public const string EpoOrderDate = "EpoOrderDate";
        public const string CoyCmpName = "CoyCmpName";
        public const string ENTOrderStatus = "ENTOrderStatus";
        public const string EssName = "EssName";
        public const string ChartDetails = "ChartDetail";
        public const string PatIdOrderType = "PatIdOrderType";
        public const string PatIdOrderPriority = "PatIdOrderPriority";
        public const string ChdId = "ChdId";
        public const string CmpName = "CmpName";
        public const string Company = "Company";
        #region Vessel Management

        /// <summary>
        /// Keys whose values match their member names.
        /// </summary>
        public const string VesselManagementDetail = "VesselManagementDetail";
        public const string WelnerenVesselName = "WelnerenVesselName";
        #endregion VesselManagement
        #region PurchOrder
        /// <summary>
        /// Order field names and keys; EntityProjectCodeReport is a caption with spaces among them.
        /// </summary>
        public const string Purchorder = "Purchorder";
        public const string OrdStatus = "OrdStatus";
        public const string OrdType = "OrdType";
        public const string OrdOrderStatus = "OrdOrderStatus";
        public const string OrdProjectNo = "OrdProjectNo";
        public const string OrdOrderNo = "OrdOrderNo";
        public const string OrdOrderName = "OrdOrderName";
        public const string OrdDateEntered = "OrdDateEntered";
        public const string OrdOrderDate = "OrdOrderDate";
        public const string Delivery = "Delivery";
        public const string EntityProjectCodeReport = "Entity Project Code Analysis Report";
        public const string PURCHAttributeLookup = "PURCHAttributeLookup";
        public const string SalesOrder = "SalesOrder";
        public const string PatDescription = "PatDescription";
        public const string SloOrderNo = "SloOrderNo";
        public const string SloName = "SloName";
        public const string EntitySalesOrderGeometry = "EntitySalesOrderGeometry";
        #endregion
        public const string ProcurementStartDate = "ProcurementStartDate";
        public const string ManagementStartDate = "ManagementStartDate";
        public const string EstManagementStartDate = "EstManagementStartDate";
        public const string ProcurementEndDate = "ProcurementEndDate";
        public const string ManagementEndDate = "ManagementEndDate";
        public const string EstManagementEndDate = "EstManagementEndDate";
        public const string CoyName = "CoyName";
        public const string AscDesc = "AscDesc";
        public const string ClientChartDetail = "ClientChartDetail";
        public const string CldClientAccNo = "CldClientAccNo";
        public const string ViewReportEformGeometry = "ViewReportEformGeometry";

        /// <summary>
        /// Static fields, unlike the const ProjectCodeReport, whose text adds the word Report;
        /// their values are read at run time.
        /// </summary>
        public static string ProjectCodeAnalysis = "Project Code Analysis";
        public static string AllOutstandingDeliveries = "All Outstanding Deliveries";
    }
}
