using System;
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel
{
    /// <summary>
    /// This class contains the constants for the project
    /// </summary>
    public static class Constant
    {
        #region Vessel Types IDs

        /// <summary>
        /// The engine type identifier
        /// </summary>
        public const string EngineTypeId = "GLAS00000003";

        /// <summary>
        /// The generator type identifier
        /// </summary>
        public const string GeneratorTypeId = "GLAS00000004";

        /// <summary>
        /// The boiler type identifier
        /// </summary>
        public const string BoilerTypeId = "GLAS00000005";

        #endregion Vessel Types IDs

        #region Constants

        /// <summary>
        /// The change rentevia maintainer details
        /// </summary>
        public const string RENTEVIAMaintainerDetailsChanged = "RENTEVIAMaintainerDetailsChanged";

        /// <summary>
        /// The change main maintainer details
        /// </summary>
        public const string MaintainerDetailsChanged = "MaintainerDetailsChanged";

        /// <summary>
        /// The vessel file name format
        /// </summary>
        public const string VesselFileName = "Vessel_{0} {1}-{2}-{3}";

        /// <summary>
        /// The excel file format
        /// </summary>
        public const string ExcelFileFormat = "{0} Excel Files|*{1}";

        /// <summary>
        /// The PDF file format
        /// </summary>
        public const string PdfFileFormat = "{0} PDF Files|*{1}";

        /// <summary>
        /// The point to pixel convertor value
        /// </summary>
        public const double PointToPixelConvertorValue = 0.75;

        /// <summary>
        /// The grid header row style
        /// </summary>
        public const string GridHeaderRowStyle = "GridHeaderRowStyle";

        /// <summary>
        /// The grid data row style
        /// </summary>
        public const string GridDataRowStyle = "GridDataRowStyle";

        /// <summary>
        /// The CREW list excel file name format
        /// </summary>
        public const string CrewListExcelFileName = "CrewList_{0} {1}-{2}-{3}";

        /// <summary>
        /// The generator performance report title text
        /// </summary>
        public const string GeneratorPerformance = "Generator Performance";

        /// <summary>
        /// The dry dock report file name
        /// </summary>
        public const string DryDockReportFileName = "Dry Dock";

        /// <summary>
        /// The engine performance report title text
        /// </summary>
        public const string EnginePerformance = "Main Engine";

        /// <summary>
        /// The select all
        /// </summary>
        public const string SelectAll = "Select All";

        /// <summary>
        /// The main generator monthly performance over hul detail token
        /// </summary>
        public const string MainGeneratorMonthlyPerformanceOverHulDetailToken = "MainGeneratorMonthlyPerformanceOverHulDetailToken";

        /// <summary>
        /// The graph console main generator monthly performance graph token
        /// </summary>
        public const string MainGeneratorMonthlyPerformanceGraphToken = "MainGeneratorMonthlyPerformanceGraphToken";

        /// <summary>
        /// The Refresh Main Generator's list token
        /// </summary>
        public const string MainGeneratorMonthlyRefreshListToken = "MainGeneratorMonthlyRefreshListToken";

        /// <summary>
        /// The Send detils to Sidebar
        /// </summary>
        public const string MainGeneratorMonthlyPerformanceDetailsToken = "MainGeneratorMonthlyPerformanceDetailsToken";

        /// <summary>
        /// The Success Message for Saved Monthly Performance
        /// </summary>
        public const string MainGeneratorMonthlyPerformanceSuccessMessage = "Monthly performance details for main generator saved successfully.";

        /// <summary>
        /// The Refresh Trial Previous Performance Token
        /// </summary>
        public const string RefreshAddTrialPreviousPerformanceToken = "RefreshAddTrialPreviousPerformanceToken";

        /// <summary>
        /// The Refresh Trial Token
        /// </summary>
        public const string RefreshTrialIdToken = "RefreshTrialIdToken";

        /// <summary>
        /// The Vessel's Add Message
        /// </summary>
        public const string VesselAddedSuccessfully = "Vessel added successfully";

        /// <summary>
        /// The Refresh Vessel's tree
        /// </summary>
        public const string RefreshVesselDetailstoken = "RefreshVesselDetailstoken";

        /// <summary>
        /// Title for turbocharger 1
        /// </summary>
        public const string LegendTitleTurboCharger1 = "TC 1";

        /// <summary>
        /// Title for turbocharger 2
        /// </summary>
        public const string LegendTitleTurboCharger2 = "TC 2";

        /// <summary>
        /// Title for turbocharger 3
        /// </summary>
        public const string LegendTitleTurboCharger3 = "TC 3";

        /// <summary>
        /// Title for turbocharger 4
        /// </summary>
        public const string LegendTitleTurboCharger4 = "TC 4";

        /// <summary>
        /// The Refresh Generator's Performance graph token
        /// </summary>
        public const string RefreshMonthlyPerformanceGraphToken = "RefreshMonthlyPerformanceGraphToken";

        /// <summary>
        /// The Refresh Generator's Performance token
        /// </summary>
        public const string RefreshMonthlyPerformanceToken = "RefreshMonthlyPerformanceToken";

        /// <summary>
        /// The main generator not found error message
        /// </summary>
        public const string MainGeneratorNotFoundErrorMessage = "No main generator found.";

        /// <summary>
        /// The monthly performance saved message
        /// </summary>
        public const string MonthlyPerformanceSaved = "Monthly performance saved";

        /// <summary>
        /// The north
        /// </summary>
        public const string North = "N";
        /// <summary>
        /// The south
        /// </summary>
        public const string South = "S";
        /// <summary>
        /// The east long
        /// </summary>
        public const string East = "E";
        /// <summary>
        /// The west
        /// </summary>
        public const string West = "W";

        /// <summary>
        /// The negative constant
        /// </summary>
        public const int NegativeConstant = -1;

        /// <summary>
        /// The calculate engine distance token
        /// </summary>
        public const string CalculateEngineDistance = "CalculateEngineDistance";

        /// <summary>
        /// The Calculate Slip Token
        /// </summary>
        public const string CalculateSlip = "CalculateSlip";

        /// <summary>
        /// The Refresh measuring Period Token
        /// </summary>
        public const string RefreshMeasuringPeriod = "RefreshMeasuringPeriod";

        /// <summary>
        /// The Propeller Pitch Key
        /// </summary>
        public const string PropellerPitch = "PropellerPitch";

        /// <summary>
        /// The Measuring Period Key
        /// </summary>
        public const string MeasuringPeriod = "MeasuringPeriod";

        /// <summary>
        /// The oil type key
        /// </summary>
        public const string OilTypeKey = "OliType";

        /// <summary>
        /// The oil sub type key
        /// </summary>
        public const string OilSubTypeKey = "OliSubType";

        /// <summary>
        /// The bunker lub oil key value
        /// </summary>
        public const string BunkerLubOilKeyValue = "BunkerLubOil";

        /// <summary>
        /// The total volume key
        /// </summary>
        public const string TotalVolumeKey = "TotalVolume";

        /// <summary>
        /// The total weight key
        /// </summary>
        public const string TotalWeightKey = "TotalWeight";

        #endregion Constants

        #region Engine Performance Constants
        /// <summary>
        /// The header text for Run header.
        /// </summary>
        public const string ColumnHeaderFormat = "RUN {0}";

        /// <summary>
        /// The name used to group the column headers.
        /// </summary>
        public const string ColumnHeaderGroupName = "LoadPoint{0}";

        /// <summary>
        /// The header text for Load header group.
        /// </summary>
        public const string ColumnHeaderGroupText = "LOAD - {0}%";

        /// <summary>
        /// The load percentage text.
        /// </summary>
        public const string LoadPercentageFormat = "{0}%";

        /// <summary>
        /// The default telerik data grid template name.
        /// </summary>
        public const string GenericVesselPerformanceTrialTemplateName = "GenericVesselPerformanceTrialTemplate";

        /// <summary>
        /// The default telerik data grid template name.
        /// </summary>
        public const string GenericVesselPerformanceNumericRunTemplateName = "GenericVesselPerformanceNumericRunTemplate";

        #endregion

        #region Generator Monthly Perforamnce

        /// <summary>
        /// The name of the resource for Line Gray.
        /// </summary>
        public const string LinePointTemplateMonthlyPerformanceGray = "LinePointTemplateMonthlyPerformanceGray";

        /// <summary>
        /// The name of the resource for Line Blue.
        /// </summary>
        public const string LinePointTemplateMonthlyPerformanceBlue = "LinePointTemplateMonthlyPerformanceBlue";

        /// <summary>
        /// The name of the resource for Line Cyan.
        /// </summary>
        public const string LinePointTemplateMonthlyPerformanceCyan = "LinePointTemplateMonthlyPerformanceCyan";

        /// <summary>
        /// The name of the resource for Line Purple.
        /// </summary>
        public const string LinePointTemplateMonthlyPerformancePurple = "LinePointTemplateMonthlyPerformancePurple";

        /// <summary>
        /// The name of the grid category binding property
        /// </summary>
        public const string CategoryBindingName = "LoadPerc";

        /// <summary>
        /// The name of the grid value binding property
        /// </summary>
        public const string ValueBindingName = "Value";

        /// <summary>
        /// The value keeps a lowercase "p" ("Loadpoint"). String comparisons against it may be
        /// case-sensitive, so the spelling must be kept exactly.
        /// </summary>
        public const string LoadPointContantId = "Loadpoint";
        #endregion

        #region Monthly and Generator Performance

        /// <summary>
        /// The average group header title.
        /// </summary>
        public const string AverageGroupHeaderTitle = "Trials";
        #endregion

        #region ShipsureRST 1762

        /// <summary>
        /// DesignTemplateKeys finds monthly templates by name prefix. A resource with this key only
        /// appears there if a matching "Bigger" variant also exists.
        /// </summary>
        public const string LinePointTemplateMonthlyPerformanceSeaGreen = "LinePointTemplateMonthlyPerformanceSeaGreen";

        /// <summary>
        /// This is the name of the start date command parameter.
        /// </summary>
        public const string StartDateCommandParameter = "StartDate";

        #endregion
        #region ShipsureRST 1762

        /// <summary>
        /// The key names in this group are kept exactly as written, including their mixed casing.
        /// Lookups by exact string may treat "type" and "Type" as different keys.
        /// </summary>
        public const string VesselContractSupplierStartDate = "ContractSupplierStartDate";
        /// <summary>
        /// This is the key for the primary class identifier.
        /// </summary>
        public const string VesselGeneralPrimaryClassId = "PrimaryClassId";
        /// <summary>
        /// This key is lowercase, unlike the keys around it, and must stay that way to match.
        /// </summary>
        public const string VesselGeneralType = "type";
        /// <summary>
        /// This key is lowercase and must stay that way to match.
        /// </summary>
        public const string VesselGeneralStatus = "status";
        /// <summary>
        /// This key is lowercase and must stay that way to match.
        /// </summary>
        public const string VesselGeneralFlag = "flag";
        /// <summary>
        /// This key is lowercase and plural.
        /// </summary>
        public const string VesselGeneralHullTypes = "hullTypes";
        /// <summary>
        /// This has the same value as PropulsionTypeParameter, so both names refer to the same key
        /// text.
        /// </summary>
        public const string VesselGeneralPropulsionType = "PropulsionType";

        #endregion

        /// <summary>
        /// The vessel pitch value to be displayed in Vessel Overview for variable pitch.
        /// </summary>
        public const string VesselPitchVariable = "V";

        /// <summary>
        /// The vessel pitch value to be displayed in Vessel Overview for fixed pitch.
        /// </summary>
        public const string VesselPitchFixed = "F";

        /// <summary>
        /// The key used in vessel overview to identify leaving management vessel ow.
        /// </summary>
        public const string VesselLeavingManagement = "02";

        /// <summary>
        /// The key used in vessel overview to identify Entering management vessel ow.
        /// </summary>
        public const string VesselEnteringManagement = "06";

        /// <summary>
        /// The maximum load points count.
        /// </summary>
        public const int MaxLoadPointsCount = 4;

        /// <value>
        /// The generator load points count.
        /// </value>
        public const int GeneratorLoadPointsCount = 5;

        /// <value>
        /// The maximum load points runs count.
        /// </value>
        public const int MaxLoadPointsRunsCount = 2;

        #region Engine Perform Analysis Constant

        /// <summary>
        /// Turbo charger description.
        /// </summary>
        public const string TurboChargerDescription = "Turbo Charger";

        /// <summary>
        /// Turbo charger Unit.
        /// </summary>
        public const string TurboChargerUnit = "(T/C RPM)";

        /// <summary>
        /// Air cooler temperature in label.
        /// </summary>
        public const string AirCoolerTempIn = "Air Cooler Temp In";

        /// <summary>
        /// Air cooler temperature out label.
        /// </summary>
        public const string AirCoolerTempOut = "Air Cooler Temp Out";

        /// <value>
        /// The default grade.
        /// </value>
        public const string DefaultGrade = "None";

        /// <summary>
        /// Maximum and compression pressure description.
        /// </summary>
        public const string MaxAndCompPressure = "Max. & Compression Pressure";

        /// <summary>
        /// Turbo charger inlet and outlet description.
        /// </summary>
        public const string TurboChargerInletAndOutlet = "Turbo Charger Inlet & Outlet";

        /// <value>
        /// The maximum fuel oil.
        /// </value>
        public const double MaximumFuelOil = 5000;

        /// <value>
        /// The maximum diesel oil.
        /// </value>
        public const double MaximumDieselOil = 2000;
        /// <value>
        /// The maximum gas oil.
        /// </value>
        public const double MaximumGasOil = 5000;

        /// <value>
        /// The maximum low sulpher fuel oil.
        /// </value>
        public const double MaximumLowSulpherFuelOil = 2000;

        /// <value>
        /// The maximum liquified natural gas.
        /// </value>
        public const double MaximumLiquifiedNaturalGas = 200000;

        /// <value>
        /// The maximum liquified petroleum gas.
        /// </value>
        public const double MaximumLiquifiedPetroleumGas = 200000;

        #endregion

        #region VPS CommunicationVessel

        /// <summary>
        /// The communication view heading
        /// </summary>
        public const string AddCommunication = "Add Communication";

        /// <summary>
        /// The edit communication visualize token
        /// </summary>
        public const string EditCommunication = "Edit Communication";

        #endregion

        #region VPS Management

        /// <summary>
        /// The Get Unique Vessel Data
        /// </summary>
        public const string GetUniqueVessel = "GetUniqueVessel";

        #endregion

        /// <summary>
        /// The management view heading
        /// </summary>
        public const string AddManagement = "Add Management";

        /// <summary>
        /// The edit management visualize token
        /// </summary>
        public const string EditManagement = "Edit Management";

        #region ShipsureRST-1234 & RST-1294
        /// <summary>
        /// The highlight graph token
        /// </summary>
        public const string HighlightGraphtoken = "HighlightGraphtoken";

        /// <summary>
        /// The generator load point token
        /// </summary>
        public const string GeneratorLoadPointToken = "GeneratorLoadPointToken";

        /// <summary>
        /// The previous valid main generator token
        /// </summary>
        public const string PreviousValidMainGeneratorToken = "PreviousValidMainGeneratorToken";

        /// <summary>
        /// The set generator edit details token
        /// </summary>
        public const string SetGeneratorEditDetailsToken = "SetGeneratorEditDetailsToken";

        /// <summary>
        /// The set cylinder tab generator details token
        /// </summary>
        public const string SetCylinderTabGeneratorDetails = "SetCylinderTabGeneratorDetails";

        /// <summary>
        /// The reset cylinder group box load point
        /// </summary>
        public const string ResetCylinderGroupBoxLoadPoint = "ResetCylinderGroupBoxLoadPoint";

        /// <summary>
        /// The reset cylinder list
        /// </summary>
        public const string ResetCylinderList = "ResetCylinderList";

        /// <summary>
        /// The reset load point parameters
        /// </summary>
        public const string ResetLoadPointParameters = "ResetLoadPointParameters";

        /// <summary>
        /// The ves identifier parameter
        /// </summary>
        public const string VesIdParameter = "VesId";

        /// <summary>
        /// The component identifier parameter
        /// </summary>
        public const string ComponentIdParameter = "ComponentId";

        /// <summary>
        /// The propulsion type parameter
        /// </summary>
        public const string PropulsionTypeParameter = "PropulsionType";

        /// <summary>
        /// The is for add
        /// </summary>
        public const string IsForAdd = "IsForAdd";

        /// <summary>
        /// The name
        /// </summary>
        public const string VesselName = "VesselName";

        /// <summary>
        /// The install date
        /// </summary>
        public const string ShipsureInstallDate = "ShipsureInstallDate";

        #endregion ShipsureRST-1234

        /// <summary>
        /// The additional/corrective component type identifier
        /// </summary>
        public const string ComponentTypeOther = "Other";

        /// <summary>
        /// Defines the maximum number of rows.
        /// </summary>
        public const int MaximumRowsCargoTankCapacity = 16;

        /// <summary>
        /// Defines the maximum number of rows.
        /// </summary>
        public const int MaximumRowsCargoCraneDetails = 6;

        /// <summary>
        /// Defines the minimum number of rows.
        /// </summary>
        public const int MinimumRowsCargoTankCapacity = 1;

        /// <summary>
        /// Defines the maximum file size allowed to be uploaded in bytes.
        /// </summary>
        public const long MaxFileSizeInBytes = 51200;

        /// <summary>
        /// Defines the text for the image file filters in file dialog from which allowed to be uploaded.
        /// </summary>
        public const string ImageFilesFilter = "All supported graphics|*.jpg;*.jpeg;*.png;*.gif|JPEG (*.jpg;*.jpeg)|*.jpg;*.jpeg|Portable Network Graphic (*.png)|*.png";

        /// <summary>
        /// Defines the minimum number of rows.
        /// </summary>
        public const int MinimumRowsCargoCraneDetails = 1;

        /// <summary>
        /// Defines the view token name.
        /// </summary>
        public const string VesselSewageHoldingTankAddEditView = "VesselSewageHoldingTankAddEditView";

        #region ShipsureRST-2169 & ShipsureRST-2212

        /// <summary>
        /// The add document toke name
        /// </summary>
        public const string AddDocument = "AddDocument";

        /// <summary>
        /// The delete document toke name
        /// </summary>
        public const string DeleteDocument = "DeleteDocument";

        /// <summary>
        /// The deleted confirmation message
        /// </summary>
        public const string DeleteConfirmationMessage = "Are you sure you want to delete attachment?";

        #endregion

        #region ShipsureRST-2242

        /// <summary>
        /// The edit geometry
        /// </summary>
        public const string EditGeometry = "EditGeometry";

        /// <summary>
        /// The delete geometry
        /// </summary>
        public const string DeleteGeometry = "DeleteGeometry";

        /// <summary>
        /// The edit agreement
        /// </summary>
        public const string EditUnionAgreement = "Edit Union Agreement";

        /// <summary>
        /// The edit survey service
        /// </summary>
        public const string EditSurveyAndService = "Edit Survey and Service";

        /// <summary>
        /// The delete survey service
        /// </summary>
        public const string DeleteSurveyAndService = "Delete Survey and Service";

        /// <summary>
        /// The delete agreement
        /// </summary>
        public const string DeleteUnionAgreement = "Delete Union Agreement";

        #endregion

        #region ShipsureRST-2233

        /// <summary>
        /// The crew geometry
        /// </summary>
        public const string CrewGeometry = "CrewGeometry";

        /// <summary>
        /// The male
        /// </summary>
        public const string Male = "Male";

        /// <summary>
        /// The female
        /// </summary>
        public const string Female = "Female";

        /// <summary>
        /// The edit crew label
        /// </summary>
        public const string EditCrew = "Edit Crew";

        #endregion

        /// <summary>
        /// The one cog geometry
        /// </summary>
        public const string OneCogGeometry = "OneCogGeometry";

        #region Refresh DryDockoftoken
        /// <summary>
        /// The refresh dry dock details token
        /// </summary>
        public const string RefreshDryDockDetails = "RefreshDryDockDetails";

        /// <summary>
        /// The refresh non trading details token
        /// </summary>
        public const string RefreshNonTradingDetails = "RefreshNonTradingDetails";
        #endregion
        /// <summary>
        /// The parameter key to be passed while creating a report.
        /// </summary>
        public const string AnalyticsAndDashboardVesselsInManagementReport = "Analytics_And_Dashboard_Vessels_In_Management_Report";

        /// <summary>
        /// The report header title.
        /// </summary>
        public const string VesselsInManagement = "Vessels In Management";

        /// <summary>
        /// The report parameter keys to be passed while creating a report.
        /// </summary>
        public const string ReportDefinitionStandardGeometry = "ReportDefinitionStandardGeometry";
        /// <summary>
        /// The vessel image title
        /// </summary>
        public const string VesselImageTitle = "Vessel Image";
        #region ShipsureRST-2074
        /// <summary>
        /// html key in e-form type master table
        /// </summary>
        public const string EFormTypeHtml = "html";
        #endregion
        #region ShipsureRST-2247

        /// <summary>
        /// Meta data key to identify the navigation is for vessel application
        /// </summary>
        public const string IsVesselApplication = "IsVesselApplication";

        /// <summary>
        /// The DUE label to be shown in reportlist.
        /// </summary>
        public const string DueLabel = "Due";

        /// <summary>
        /// The OVERDUE label to be shown in reportlist.
        /// </summary>
        public const string OverDueLabel = "Overdue";

        /// <summary>
        /// The REPORT DUE GEOMETRY.
        /// </summary>
        public const string DueGeometry = "DueGeometry";

        /// <summary>
        /// VESSEL node
        /// </summary>
        public const string EformVesselNode = "VESSEL";

        /// <summary>
        /// TEMPLATE node
        /// </summary>
        public const string EformTemplateNode = "TEMPLATE";

        /// <summary>
        /// TYPE node
        /// </summary>
        public const string EformTypeNode = "TYPE";

        /// <summary>
        /// The INACTIVE label to be shown in reportlist.
        /// </summary>
        public const string InactiveLabel = "Show Inactive Form";

        /// <summary>
        /// The DEACTIVATE REPORT GEOMETRY.
        /// </summary>
        public const string DeactivateReportGeometry = "DeactivateReportGeometry";
        #endregion

        #region ShipsureRST-2248

        /// <summary>
        /// The NEVER DONE label to be shown in reportlist.
        /// </summary>
        public const string NeverdoneLable = "Never Completed";

        /// <summary>
        /// The NEVER DONE GEOMETRY.
        /// </summary>
        public const string NeverdoneGemometry = "DocumentTrackinGemometry";
        #endregion
        #region ShipsureRST-2158

        /// <value>
        /// The copy owner details.
        /// </value>
        public const string CopyOwnerDetails = "CopyOwnerDetails";
        #endregion
        #region ShipSure-RST-2390
        /// <summary>
        /// This heading introduces the authorization limit notes that follow.
        /// </summary>
        public const string AuthorizationLimitNote = "Authorization Limits for Purchase Orders and Invoices:";

        /// <summary>
        /// This note explains the vessel limit; a value of zero means no extra approval is needed.
        /// </summary>
        public const string VesselAuthorizationLimit = "If an amount is displayed, the Fleet Manager and Purchasing Manager must also approve the PO. If zero, no additional approval is required.";

        /// <summary>
        /// This note explains the office limit, up to which a Superintendent alone can authorize.
        /// </summary>
        public const string OfficeAuthorizationLimit = "The PO can be issued with Superintendent’s authorization up to this amount (no additional approval required). Above this level, the Fleet Manager and Purchasing Manager must also authorize.";

        /// <summary>
        /// This note explains the level 1 limit, which applies in addition to office approval.
        /// </summary>
        public const string Level1AuthorizationLimit = "Above this level, those with Level 1 authorization must approve the PO (e.g. Technical Director) before it can be issued (in addition to Office approval).";

        /// <summary>
        /// This note explains the level 2 limit, which applies in addition to level 1 approval.
        /// </summary>
        public const string Level2AuthorizationLimit = "Above this level, those with Level 2 authorization must approve the PO (e.g. Managing Director) before it can be issued (in addition to Level 1 approval).";

        /// <summary>
        /// This note explains the level 3 limit.
        /// </summary>
        public const string Level3AuthorizationLimit = "Above this level, those with Level 3 authorization must approve the PO (e.g. CEO) before it can be issued (in addition to Office approval).";

        /// <summary>
        /// This note explains the client limit; a value of 0 means no client approval is needed.
        /// </summary>
        public const string ClientAuthorizationLimit = "Above this level, Clients must provide approval for the PO before it can be issued. If 0, no additional approval is required.";

        /// <summary>
        /// This is the default area text for a rolling PO.
        /// </summary>
        public const string DefaultAreaForRollingPO = "Purchasing";

        #endregion ShipSure-RST-2390

        #region ShipSure-RST-2395

        /// <summary>
        /// The contract month identifier
        /// </summary>
        public const string ContractMonthIdentifier = "GLAS00000344";

        /// <summary>
        /// The contract year identifier
        /// </summary>
        public const string ContractYearIdentifier = "GLAS00000345";

        /// <summary>
        /// The freight limit message
        /// </summary>
        public const string FreightLimit = "This freight order exceeds the authorisation limit, please ensure you have requested approval before issuing.";
        #endregion

        #region ShipsureRST-2495

        /// <summary>
        /// The update management details tab
        /// </summary>
        public const string UpdateManagementDetailsTab = "UpdateManagementDetailsTab";

        #endregion

        /// <summary>
        /// The all
        /// </summary>
        public const string All = "All";

        #region ShipsureRST-2468
        /// <summary>
        /// The contract frequency monthly
        /// </summary>
        public const string ContractFrequencyMonthly = "GLAS00000346";

        /// <summary>
        /// The contract frequency yearly
        /// </summary>
        public const string ContractFrequencyYearly = "GLAS00000347";

        #endregion


        #region ShipsureRST-2615
        /// <summary>
        /// The add vessel label
        /// </summary>
        public const string AddVesselLabel = "Vessel";
        /// <summary>
        /// The plus geometry
        /// </summary>
        public const string PlusGeometry = "PlusGeometry";
        #endregion

        #region ShipSureRST-2629
        /// <summary>
        /// The setup engine logbook label
        /// </summary>
        public const string SetupEngineLogbookLabel = "Setup Engine Logbook";
        /// <summary>
        /// The rentevia setup
        /// </summary>
        public const string RENTEVIASetup = "RENTEVIA Setup";
        /// <summary>
        /// The engine log book setup geometry
        /// </summary>
        public const string EngineLogBookSetupGeometry = "EngineLogBookSetup";

        /// <summary>
        /// The sulphur emission control area geometry
        /// </summary>
        public const string SulphurEmissionControlAreaGeometry = "SulphurEmissionControlAreaGeometry";
        #endregion

        /// <summary>
        /// The compare performance geometry
        /// </summary>
        public const string ComparePerformanceGeometry = "ComparePerformanceGeometry";

        /// <summary>
        /// Performance Analysis Engine header label
        /// </summary>
        public const string PerformanceAnalysisEngineLabel = "Engine";

        /// <summary>
        /// Performance analysis generator label
        /// </summary>
        public const string PerformanceAnalysisGeneratorLabel = "Generator";

        #region ShipsureRST-2507/2508

        /// <summary>
        /// The vessel view label
        /// </summary>
        public const string VesselViewLabel = "Vessel Details";

        /// <summary>
        /// The office view label
        /// </summary>
        public const string OfficeViewLabel = "Vessel Listing";
        /// <summary>
        /// The tank capacities
        /// </summary>
        public const string TankCapacities = "TankCapacities";

        /// <summary>
        /// The tank dimension capacities
        /// </summary>
        public const string TankDimensionCapacities = "TankDimensionCapacities";
        #endregion

        /// <summary>
        /// The container holds
        /// </summary>
        public const string ContainerHolds = "ContainerHolds";

        /// <summary>
        /// The cargo crane detail
        /// </summary>
        public const string CargoCraneDetail = "CargoCraneDetail";

        #region ShipsureRST-2507
        /// <summary>
        /// The vessel overview label
        /// </summary>
        public const string VesselOverviewLabel = "Vessel Overview";

        /// <summary>
        /// The vessel geometry
        /// </summary>
        public const string VesselGeometry = "VesselGeometry";
        #endregion

        /// <summary>
        /// The ManageFleet token
        /// </summary>
        public const string ManageFleetToken = "ManageFleetToken";

        /// <summary>
        /// The Refresh ODS Equipment Setup token
        /// </summary>
        public const string RefreshOdsEquipmentSetup = "RefreshOdsEquipmentSetup";

        #region ShipsureRST-2684
        /// <summary>
        /// The car deck load and deck area
        /// </summary>
        public const string CarDeckLoadAndDeckArea = "CarDeckLoadAndDeckArea";
        #endregion
        #region ShipsureRST-2508

        /// <summary>
        /// The vessel configuration label
        /// </summary>
        public const string VesselConfigurationLabel = "Vessel Configuration";

        /// <summary>
        /// The configuration geometry
        /// </summary>
        public const string ConfigurationGeometry = "ConfigurationGeometry";

        #endregion
        /// <summary>
        /// The bunkerfuel type add
        /// </summary>
        public const string BunkerFuelTypesAdded = "BunkerFuelTypesAdded";

        /// <summary>
        /// The vessel detail list report title
        /// </summary>
        public const string VesselDetailListReport = "Vessel Detail List Report";
        #region ShipSureRST-2756

        /// <summary>
        /// The manifest geometry
        /// </summary>
        public const string ManifestGeometry = "ManifestGeometry";

        #endregion

        #region ShipsureRST-2385
        /// <summary>
        /// The setup lube oil vessel
        /// </summary>
        public const string SetupLubeOilVessel = "Setup Lube Oil Vessel";

        /// <summary>
        /// The lube oil setup geometry
        /// </summary>
        public const string LubeOilSetupGeometry = "LubeOilSetupGeometry";
        #endregion

        #region ShipsureRST-2861
        /// <summary>
        /// The load point header text
        /// </summary>
        public const string LoadPointHeaderText = "LOAD POINT";

        /// <summary>
        /// The load point group name
        /// </summary>
        public const string LoadPointGroupName = "LoadPointGroup";

        /// <summary>
        /// The average column header text
        /// </summary>
        public const string AverageRunHeaderText = "AVG RUN";

        /// <summary>
        /// The iso corrected value header text
        /// </summary>
        public const string ISOCorrectedValueHeaderText = "ISO CORRECTED \nVALUES";

        /// <summary>
        /// The engine parameters header
        /// </summary>
        public const string EngineParametersHeader = "Engine Parameters";

        /// <summary>
        /// The maximum pressures header
        /// </summary>
        public const string MaximumPressuresHeader = "Maximum Peak Pressures (Bar)";

        /// <summary>
        /// The compression pressures header
        /// </summary>
        public const string CompressionPressuresHeader = "Compression Pressures (Bar)";

        /// <summary>
        /// The cylinder exhaust temperature header
        /// </summary>
        public const string CylinderExhaustTempHeader = "Cylinder Exhaust Temperatures (°C)";

        /// <summary>
        /// The cylinder fuel rack header
        /// </summary>
        public const string CylinderFuelRackHeader = "Fuel Rack (MM)";

        /// <summary>
        /// The iso loadpoint column cell template
        /// </summary>
        public const string ISOLoadPointAdditionalColumnCellValueTemplate = "ISOLoadPointAdditionalColumnCellValueTemplate";

        /// <summary>
        /// The iso header style
        /// </summary>
        public const string ISOHeaderStyle = "ISOHeaderStyle";

        /// <summary>
        /// The iso footer style
        /// </summary>
        public const string ISOFooterStyle = "GridViewDataColumnFooterDataStyle";

        /// <summary>
        /// The cylinder column header group name
        /// </summary>
        public const string CylinderColumnHeaderGroupName = "CylinderLoadPoint{0}";

        /// <summary>
        /// The main engine ISO correction header
        /// </summary>
        public const string MainEngineISOCorrectionHeader = "Main Engine ISO Corrected Values";
        #endregion
        #region ShipSureRST-2671
        /// <summary>
        /// This is the currency code placed into AuthorizationLimitHeader.
        /// </summary>
        public const string USD = "USD";
        /// <summary>
        /// {0} takes a currency code; for example, with USD the header reads "Authorization Limit
        /// (USD)".
        /// </summary>
        public const string AuthorizationLimitHeader = "Authorization Limit ({0})";
        #endregion

        /// <summary>
        /// This is the token for mapping a new service fleet.
        /// </summary>
        public const string MapNewServiceFleet = "MapNewServiceFleet";
        #region ShipsureRST-2770
        /// <summary>
        /// The update upcoming responsibility
        /// </summary>
        public const string UpdateUpcomingResponsibility = "UpdateUpcomingResponsibility";
        #endregion

        /// <summary>
        /// This is the text of a script call, with its parentheses and semicolon included, so it
        /// can be passed as is to be run.
        /// </summary>
        public const string WebCancelMethodCall = "Cancel();";
        #region ShipsureRST-3303

        #region ShipsureRST-3294
        /// <summary>
        /// The Maximum Pressure maximum variation constant
        /// </summary>
        public const decimal ThresholdValueForMaxPressure = 5m;

        /// <summary>
        /// The Exhaust Temperature Difference maximum variation constant
        /// </summary>
        public const decimal ThresholdValueForExhaustTemperature = 20m;
        #endregion
        #endregion
        /// <summary>
        /// Day and month are both 01 here, so cultures that read dd-MM and cultures that read MM-dd
        /// both give 1 January 1753. Convert.ToDateTime parses with the current culture, so this
        /// symmetry keeps the value the same on any such machine. The field is static but not
        /// readonly, so any caller can reassign it.
        /// </summary>
        public static DateTime MinDateValue = Convert.ToDateTime("01-01-1753");
        /// <summary>
        /// Day and month are both 12, so dd-MM and MM-dd cultures both give 12 December 9999. This
        /// is not DateTime.MaxValue; it falls short of the last days of year 9999.
        /// </summary>
        public static DateTime MaxDateValue = Convert.ToDateTime("12-12-9999");

    }
}
