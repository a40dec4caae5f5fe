/*
 * Gathers the module's shared literals into one static class of compile-time constants, so
 * consumers refer to a name instead of repeating a string. The values come in a few shapes. Some
 * are keys whose text repeats the constant's name, and some are keys whose text differs from it.
 * Others are English labels and titles, composite format strings with numbered placeholders, or
 * opaque identifiers with a GLAS prefix, plus one pack URI and one integer. C# const values are
 * copied into each assembly that reads them at compile time, so a changed value only reaches a
 * consumer after that consumer is rebuilt.
 */
using EvraTo.Framework.Common;

namespace EvraTo.Framework.EnvironmentalManagement
{
    public static class Constant
    {
        /// <summary>
        /// These identifiers share one prefix and differ only in their last digits, so compare them
        /// as whole strings, never by part.
        /// </summary>
        public const string EngineTypeId = "GLAS00000003";
        public const string GeneratorTypeId = "GLAS00000004";
        public const string BoilerTypeId = "GLAS00000005";

        /// <summary>
        /// The value repeats the name exactly, as most key constants below do; renaming the
        /// constant in code leaves the key text unchanged, while editing the quoted text changes
        /// the key itself.
        /// </summary>
        public const string RENTEVIAMaintainerDetailsChanged = "RENTEVIAMaintainerDetailsChanged";
        public const string SEEMPOpenVoyageDetailsDialog = "SEEMPOpenVoyageDetailsDialog";

        /// <summary>
        /// Category identifiers in the same GLAS form as the type identifiers above; the numbers
        /// are not contiguous, so no range or order can be inferred from them.
        /// </summary>
        public const string OptimumDraftCategoryConstant = "GLAS00000013";
        public const string FOSludgeCategoryConstant = "GLAS00000048";
        public const string AvgWindCategoryConstant = "GLAS00000019";
        public const string VesselSpeedCategoryConstant = "GLAS00000021";

        public const string RefreshSeempDetailsById = "RefreshSeempDetailsById";

        public const string SEEMPVesselParameterGeometry = "SEEMPVesselParameterGeometry";

        /// <summary>
        /// Four keys whose text equals their names; each value is distinct within the class, so a
        /// lookup by one cannot collide with another.
        /// </summary>
        public const string ActivityId = "ActivityId";
        public const string FromDate = "FromDate";
        public const string ToDate = "ToDate";
        public const string IsStatusAllFilter = "IsStatusAllFilter";

        public const string RefreshFuelTank = "RefreshFuelTank";
        /// <summary>
        /// Add and edit titles come in pairs and carry no placeholder, unlike AddX and EditX
        /// further down, so they need no string.Format call.
        /// </summary>
        public const string AddFuelTankTitle = "Add Fuel Tank";
        public const string EditFuelTankTitle = "Edit Fuel Tank";
        public const string RefreshFuelTypeAndEmmissionFactorTab = "RefreshFuelTypeAndEmmissionFactorTab";
        public const string AddTitleFuelType = "Add Fuel Type and Emission Factor";
        public const string EditTitleFuelType = "Edit Fuel Type and Emission Factor";
        /// <summary>
        /// Display text Export to XML; ExportToXml further down differs from this name only in
        /// letter case and holds a different value, ExportGeometry, so the two are easy to confuse.
        /// </summary>
        public const string ExportToXML = "Export to XML";
        public const string MonitoringPlan = "Monitoring Plan";
        public const string RefreshEumrvBrowsePage = "RefreshEumrvBrowsePage";
        public const string RefreshEnvBrowsePage = "RefreshEnvBrowsePage";
        public const string RefreshEumrvComments = "RefreshEumrvComments";
        public const string OpenVoyageDetailsDialog = "OpenVoyageDetailsDialog";
        public const string MonitoringPlanGeometry = "MonitoringPlanGeometry";
        public const string TitleEnvironmentalManager = "Environment Manager";
        public const string RefreshSideList = "RefreshSideList";
        public const string CompleteSignOff = "CompleteSignOff";
        public const string ValidDate = "ValidDate";
        /// <summary>
        /// Both name and value start in lower case, unlike the neighbouring keys; a case-sensitive
        /// comparison with MaxHours would not match.
        /// </summary>
        public const string maxHours = "maxHours";
        public const string SECAGeometry = "SECAGeometry";
        public const string SEEMPGeometry = "SEEMPGeometry";
        public const string RENTEVIAMapLoaded = "RENTEVIAMapLoaded";
        public const string AdvNotificationGeometry = "AdvNotificationGeometry";
        public const string InadequacyGeometry = "InadequacyGeometry";
        public const string EnvironmentAttachmentUpdated = "EnvironmentAttachmentUpdated";
        public const string AddDocument = "AddDocument";
        public const string EnvironmentAttachmentUploaded = "EnvironmentAttachmentUploaded";
        public const string RefreshApproveAfterEditSuccess = "RefreshApproveAfterEditSuccess";

        public const string DeleteDocument = "DeleteDocument";
        /// <summary>
        /// The values put the word Overdue last (MajorOverdue for CrewOverdueTypeMajor), so text
        /// compared against them must use the value, not the name.
        /// </summary>
        public const string CrewOverdueTypeMajor = "MajorOverdue";
        public const string CrewOverdueTypeMinor = "MinorOverdue";

        public const string AtSeaGeometry = "AtSeaGeometry";
        public const string AtPortGeometry = "AtPortGeometry";

        public const string ActivateRiskAssessmentGeometry = "ActivateRiskAssessmentGeometry";
        public const string DeactivateRiskAssessmentGeometry = "DeactivateRiskAssessmentGeometry";
        public const string RefreshGeometry = "RefreshGeometry";
        /// <summary>
        /// Name and value differ here: the value has an extra Job, and it is the value, not the
        /// name, that any lookup receives.
        /// </summary>
        public const string SubmitForApprovalGeometry = "SubmitForApprovalJobGeometry";
        
        public const string EditGeometry = "EditGeometry";
        /// <summary>
        /// Composite format strings: the {0} slot takes a noun, so string.Format(EditX, "Event")
        /// yields Edit Event; calling string.Format with no argument for the slot throws
        /// FormatException.
        /// </summary>
        public const string SummaryX = "Summary {0}";
        public const string EditX = "Edit {0}";
        public const string ViewX = "View {0}";
        public const string AddX = "Add {0}";
        public const string Active = "Active";
        /// <summary>
        /// The name has a capital A but the value is Inactive with a lower-case i, so equality
        /// checks against displayed text must use this constant rather than a retyped name.
        /// </summary>
        public const string InActive = "Inactive";
        public const string DeleteEvent = "Delete Event";
        public const string Refresh = "Refresh";
        public const string SubmitForApproval = "Submit for Approval";
        public const string SendToOffice = "Send to Office";
        public const string VesselParameter = "Vessel Parameter";
        public const string Approve = "Approve";
        public const string Close = "Close";
        public const string ReopenJobGeometry = "ReopenJobGeometry";
        public const string PrintGeometry = "PrintGeometry";
        /// <summary>
        /// The value, EngineLogManageParameters, does not end in Geometry as the name does; only
        /// the value is seen by whatever reads the key.
        /// </summary>
        public const string VesselParameterGeometry = "EngineLogManageParameters";
        /// <summary>
        /// The name is plural but the value is the single word Discharge.
        /// </summary>
        public const string DischargeTypes = "Discharge";

        public const string Status = "Status";
        public const string OtherFilters = "Other Filters";
        public const string EventsTitle = "Events";
        public const string Add = "Add";
        public const string All = "All";
        public const string Sea = "Sea";
        public const string Port = "Port";
        public const string Responsibilities = "Responsibilities";
        public const string ViewDetails = "View Details";

        public const string SEEMP = "SEEMP";
        public const string EUMRV = "EUMRV";
        public const string EUMRVGeometry = "EUMRVGeometry";

        public const string SECA = "SECA";

        public const string StartOnlyDate = "StartOnlyDate";

        public const string N = "N";
        public const string S = "S";
        public const string E = "E";
        public const string W = "W";
        public const string DischargeMethod = "DischargeMethod";
        public const string IsInternalTransfer = "IsInternalTransfer";
        public const string PlannedArrivalId = "PlannedArrivalId";
        public const string ROBMaxCapacityId = "ROBMaxCapacityId";


        /// <summary>
        /// The only numeric constant in the class; like the strings it is inlined as a const, so
        /// the value 2 is fixed in each compiled consumer until rebuilt.
        /// </summary>
        public const int MAXWASTERECORDSCOUNT = 2;
        public const string NavigateService = "NavigateService";
        public const string NavigateDefectRWD = "NavigateDefectRWD";
        public const string DischargeDetails = "Discharge Details";
        /// <summary>
        /// This pack URI points into this assembly's resources. The trailing slash lets a file name
        /// be appended directly, so LocalPathOfRENTEVIAImages + "a.png" is a full URI.
        /// </summary>
        public const string LocalPathOfRENTEVIAImages = "pack://application:,,,/EvraTo.Framework.EnvironmentalManagement;component/View/Data/RENTEVIA_Images/";
        public const string ChangedOverHours = "ChangedOverHours";
        public const string CutOff = "Cut Off";
        public const string StartFuelChangedOverHours = "StartFuelChangedOverHours";
        public const string CompleteFuelChangedOverHours = "CompleteFuelChangedOverHours";
        public const string RENTEVIAEntry = "RENTEVIAEntry";
        public const string RENTEVIAExit = "RENTEVIAExit";
        public const string RENTEVIAExitStart = "RENTEVIAExitStart";
        public const string ExitChangedOverHours = "ExitChangedOverHours";
        public const string AddedNewRENTEVIAEntry = "AddedNewRENTEVIAEntry";

        public const string RENTEVIAUpdated = "RENTEVIAUpdated";

        public const string BrowseFuelChangedOver = "BrowseFuelChangedOver";
        public const string MarpolType = "MarpolType";
        public const string PortFacilityAvailable = "PortFacilityAvailable";
        public const string WasteTypeCode = "WasteTypeCode";
        public const string WasteTypeLookup = "WasteTypeLookup";
        public const string Internal = "Internal";
        public const string External = "External";

        public const string EnvironmentalManagementLandingPage = "EnvironmentalManagementLandingPage";
        public const string RefreshLandingPage = "RefreshLandingPage";
        public const string EnvLogBookDateChange = "EnvLogBookDateChange";

        public const string EnvironmentalManagementLandingPageHideRowDetails = "EnvironmentalManagementLandingPageHideRowDetails";
        public const string Save = "Save";
        public const string ExitChangeOverGeometry = "ExitChangeOverGeometry";
        /// <summary>
        /// Another pair where name and value differ: this holds AuthorisedGeometry, and
        /// CloseGeometry below holds CloseJobGeometry.
        /// </summary>
        public const string ApproveGeometry = "AuthorisedGeometry";
        public const string CloseGeometry = "CloseJobGeometry";
        public const string FuelChangeOverGeometry = "FuelChangeOverGeometry";
        public const string PlusGeometry = "PlusGeometry";
        /// <summary>
        /// Entry and exit share one value, SECAExitEntryGeometry, so both constants resolve to the
        /// same key and cannot be told apart by value; giving them separate values would require a
        /// second matching key wherever the value is looked up.
        /// </summary>
        public const string SECAEntryGeometry = "SECAExitEntryGeometry";
        public const string SECAExitGeometry = "SECAExitEntryGeometry";
        public const string AdvNotificationApproved = "AdvNotificationApproved";
        public const string InadequacyApproved = "InadequacyApproved";
        public const string Incinerated = "Incinerated";
        public const string Ballast = "Ballast";

        /// <summary>
        /// Captions with the cubic-metre unit built in; several share text, TransferredQTY and QTY
        /// both read Quantity (m³), and EstDischargeQty repeats DischargedQTY, so equal values here
        /// do not imply the same role.
        /// </summary>
        public const string IncineratedQTY = "Incinerated Quantity (m³)";
        public const string EvaporatedQTY = "Evaporated Quantity (m³)";
        public const string TransferredQTY = "Quantity (m³)";
        public const string TransferredQTYS = "Transferred Qty (m³)";
        public const string WasteQTY = "Waste Qty (m³)";
        public const string BallastQTY = "Ballast Quantity (m³)";
        public const string FinalQTY = "Final Quantity (m³)";
        public const string RemainingQTY = "Remaining Quantity (m³)";
        public const string DischargedQTY = "Discharged Quantity (m³)";
        public const string DischargeQTY = "Discharge Qty (m³)";
        public const string QTY = "Quantity (m³)";
        public const string EstDischargeQty = "Discharged Quantity (m³)";
        /// <summary>
        /// Disposal holds the word Evaporated, the same word EvaporatedQTY begins with, while
        /// Disposed holds Disposed; match on the value, not on the name.
        /// </summary>
        public const string Disposal = "Evaporated";
        public const string Disposed = "Disposed";
        public const string DeleteGeometry = "DeleteGeometry";
        public const string RejectJobGeometry = "RejectJobGeometry";
        public const string AccountMaintenanceGeometry = "AccountMaintenanceGeometry";

        public const string EUMRVDashboard = "EU MRV Dashboard";
        public const string FilterGeometry = "FilterGeometry";
        public const string VesselGroups = "Vessel Groups";
        /// <summary>
        /// Same text as Responsibilities above, so the two constants are interchangeable by value.
        /// </summary>
        public const string ResponsibilitiesMenuItem = "Responsibilities";
        public const string FILTERS = "FILTERS";

        public const string GenericEmissionSourceCellTemplate = "GenericEmissionSourceCellTemplate";
        public const string GridViewCellZeroPaddingStyle = "GridViewCellZeroPaddingStyle";
        public const string EuMrvDetailsEmissionCellTemplate = "EuMrvDetailsEmissionCellTemplate";
        public const string Edit = "Edit";
        public const string AddEditEquipementDetails = "AddEditEquipementDetails";

        /// <summary>
        /// Holds ExportGeometry, not the Export to XML label of ExportToXML above; the names differ
        /// only in case.
        /// </summary>
        public const string ExportToXml = "ExportGeometry";
        public const string Title = "Title";

        public const string ProcedureAnnexl = "Procedure Annexl";

        public const string AddEditEmissionSourceDetails = "AddEditEmissionSourceDetails";
        public const string AddEmissionSource = "Add Emission Source";
        public const string EditEmissionSource = "Edit Emission Source";
        public const string AddMeasuringEquipment = "Add Measuring Equipment";
        public const string EditMeasuringEquipment = "Edit Measuring Equipment";
        public const string BDNAndPeriodicStocktakes = "BDN and Periodic Stocktakes";


        /// <summary>
        /// Four placeholders: {0} is followed by a space and {1}-{2}-{3} are joined by hyphens, so
        /// string.Format(EUMRVExcelFileName, "A", 1, 2, 3) gives VoyageResults_A 1-2-3 with no
        /// extension; fewer than four arguments throws FormatException. The SEEMP name below has
        /// the same shape with a different prefix.
        /// </summary>
        public const string EUMRVExcelFileName = "VoyageResults_{0} {1}-{2}-{3}";
        public const string SEEMPExcelFileName = "VoyageDetails_{0} {1}-{2}-{3}";
        public const string VoyageDetailsTitle = "Voyage Details";
        public const string CopyEventTitle = "Copy Event";
        public const string CopyGeometry = "CopyGeometry";
        /// <summary>
        /// Same shape as the earlier format strings: string.Format(CopyX, "Event") gives Copy
        /// Event, while XDetails puts the argument first, so "Event" gives Event Details.
        /// </summary>
        public const string CopyX = "Copy {0}";
        public const string XDetails = "{0} Details";
        public const string NavigateCopyToken = "NavigateCopyToken";
        public const string SubmitForApprovalToken = "SubmitForApprovalToken";

        public const string VerifiedReportHeader = "Verified Report";
        public const string AnnexureIIHeader = "Annex II";
        public const string AnnexureIIIHeader = "Annex III";
        /// <summary>
        /// The argument goes between of and Tanks, so "Slop" gives Following are the list of Slop
        /// Tanks. with the full stop included in the text.
        /// </summary>
        public const string ListOfTankNote = "Following are the list of {0} Tanks.";

        /// <summary>
        /// Two more GLAS identifiers, kept with the logbook keys rather than with the category
        /// identifiers at the top.
        /// </summary>
        public const string TransferredToReceiver = "GLAS00000142";
        public const string DirtyTankTransferredToReceiver = "GLAS00000153";
        public const string LogbookSetUp = "Logbook Setup";
        public const string FuncToBeExecutedOnSave = "FuncToBeExecutedOnSave";
        public const string ObjectToBeEdited = "ObjectToBeEdited";
        /// <summary>
        /// Three status labels shown as written; the values drop the OfficeLogbook prefix of their
        /// names.
        /// </summary>
        public const string OfficeLogbookActivated = "Activated";
        public const string OfficeLogbookNotActivated = "Not Activated";
        public const string OfficeLogbookNotApplicable = "Not Applicable";
        public const string VesselId = "VesselId";
        public const string LogbookTypeId = "LogbookTypeId";
        public const string VesselGeometry = "VesselGeometry";
        public const string VesselDocument = "Vessel Document";
        /// <summary>
        /// From here to the end every value equals its constant's name.
        /// </summary>
        public const string DropDownLabel = "DropDownLabel";
        public const string DropDownLookup = "DropDownLookup";
        public const string TankListQuantityHeader = "TankListQuantityHeader";
        public const string HideItemCode = "HideItemCode";
        public const string IsReceiverMandatory = "IsReceiverMandatory";
        public const string HideBergeBerth = "HideBergeBerth";
        public const string ShowNote = "ShowNote";
        public const string HideInitialQtyColumn = "HideInitialQtyColumn";
        public const string HideFinalQtyColumn = "HideFinalQtyColumn";
    }
}
