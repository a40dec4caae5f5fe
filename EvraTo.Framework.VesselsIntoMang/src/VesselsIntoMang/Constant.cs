using System;

namespace EvraTo.Framework.VesselsIntoMang
{
    public static class Constant
    {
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

        /// <summary>
        /// The E c a_ maintainer_ details_ changed
        /// </summary>
        public const string RENTEVIAMaintainerDetailsChanged = "RENTEVIAMaintainerDetailsChanged";

        /// <summary>
        /// The maintainer_ details_ changed
        /// </summary>
        public const string MaintainerDetailsChanged = "MaintainerDetailsChanged";

        /// <summary>
        /// The vessel_ file name
        /// </summary>
        public const string VesselFileName = "Vessel_{0} {1}-{2}-{3}";

        /// <summary>
        /// The excel_ file format
        /// </summary>
        public const string ExcelFileFormat = "{0} Excel Files|*{1}";

        /// <summary>
        /// The PDF_ file format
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
        /// The crew list excel file name
        /// </summary>
        public const string CrewListExcelFileName = "CrewList_{0} {1}-{2}-{3}";

        /// <summary>
        /// The generator
        /// </summary>
        public const string GeneratorPerformance = "Generator";

        /// <summary>
        /// The dry dock file name
        /// </summary>
        public const string DryDockReportFileName = "Dry Dock";

        /// <summary>
        /// The engine
        /// </summary>
        public const string EnginePerformance = "Main Engine";

        /// <summary>
        /// Constant of select all.
        /// </summary>
        public const string SelectAll = "Select All";


        /// <summary>
        /// The message tokens below are matched by exact string, so the sender and the receiver
        /// must use the same constant; renaming a value breaks delivery without any compile error.
        /// </summary>
        public const string MainGeneratorMonthlyPerformanceOverHulDetailToken = "MainGeneratorMonthlyPerformanceOverHulDetailToken";
        public const string MainGeneratorMonthlyPerformanceGraphToken = "MainGeneratorMonthlyPerformanceGraphToken";
        public const string MainGeneratorMonthlyRefreshListToken = "MainGeneratorMonthlyRefreshListToken";
        public const string MainGeneratorMonthlyPerformanceDetailsToken = "MainGeneratorMonthlyPerformanceDetailsToken";
        public const string MainGeneratorMonthlyPerformanceSuccessMessage = "Monthly performance details for main generator saved successfully.";

        /// <summary>
        /// Used as a marker value of -1.
        /// </summary>
        public const int NegativeConstant = -1;

        public const string CalculateEngineDistance = "CalculateEngineDistance";

        public const string CalculateSlip = "CalculateSlip";

        public const string RefreshMeasuringPeriod = "RefreshMeasuringPeriod";

        public const string PropellerPitch = "PropellerPitch";

        public const string MeasuringPeriod = "MeasuringPeriod";

        /// <summary>
        /// The key value is spelled "OliType" and is matched exactly, so correcting the spelling
        /// would break lookups against data stored under the current key.
        /// </summary>
        public const string OilTypeKey = "OliType";

        /// <summary>
        /// As with OilTypeKey, the value is spelled "OliSubType" and must be kept as it is.
        /// </summary>
        public const string OilSubTypeKey = "OliSubType";

        public const string BunkerLubOilKeyValue = "BunkerLubOil";

        public const string TotalVolumeKey = "TotalVolume";

        public const string TotalWeightKey = "TotalWeight";

        /// <summary>
        /// Takes the run number as a format argument; 1 gives "RUN 1".
        /// </summary>
        public const string ColumnHeaderFormat = "RUN {0}";

        /// <summary>
        /// Group names are built from the load point number, so 2 gives "LoadPoint2".
        /// </summary>
        public const string ColumnHeaderGroupName = "LoadPoint{0}";

        /// <summary>
        /// Takes the load percentage; 75 gives "LOAD - 75%".
        /// </summary>
        public const string ColumnHeaderGroupText = "LOAD - {0}%";

        public const string LoadPercentageFormat = "{0}%";

        public const string GenericVesselPerformanceTrialTemplateName = "GenericVesselPerformanceTrialTemplate";

        public const string GenericVesselPerformanceNumericRunTemplateName = "GenericVesselPerformanceNumericRunTemplate";

        public const string LinePointTemplateMonthlyPerformanceGray = "LinePointTemplateMonthlyPerformanceGray";

        public const string LinePointTemplateMonthlyPerformanceBlue = "LinePointTemplateMonthlyPerformanceBlue";

        public const string LinePointTemplateMonthlyPerformanceCyan = "LinePointTemplateMonthlyPerformanceCyan";

        public const string LinePointTemplateMonthlyPerformancePurple = "LinePointTemplateMonthlyPerformancePurple";

        public const string LinePointTemplateMonthlyPerformanceSeaGreen = "LinePointTemplateMonthlyPerformanceSeaGreen";

        /// <summary>
        /// This must match the name of the category property on the bound chart items.
        /// </summary>
        public const string CategoryBindingName = "LoadPerc";

        /// <summary>
        /// This must match the name of the value property on the bound chart items.
        /// </summary>
        public const string ValueBindingName = "Value";

        public const string LoadPointContantId = "Loadpoint";

        public const string RefreshAddTrialPreviousPerformanceToken = "RefreshAddTrialPreviousPerformanceToken";

        public const string AverageGroupHeaderTitle = "Trials";

        public const string RefreshTrialIdToken = "RefreshTrialIdToken";

        /// <summary>
        /// The following values are property or parameter names, not display text, so their exact
        /// case matters; some are lowercase, such as "type", "status", "flag" and "hullTypes".
        /// </summary>
        public const string StartDateCommandParameter = "StartDate";
        public const string VesselContractSupplierStartDate = "ContractSupplierStartDate";
        public const string VesselGeneralPrimaryClassId = "PrimaryClassId";
        public const string VesselGeneralType = "type";
        public const string VesselGeneralStatus = "status";
        public const string VesselGeneralFlag = "flag";
        public const string VesselGeneralHullTypes = "hullTypes";
        public const string VesselGeneralPropulsionType = "PropulsionType";

        /// <summary>
        /// These one-letter codes are compared against stored propeller pitch values.
        /// </summary>
        public const string VesselPitchVariable = "V";
        public const string VesselPitchFixed = "F";


        /// <summary>
        /// The vessel added successfully
        /// </summary>
        public const string VesselAddedSuccessfully = "Vessel added successfully";

        /// <summary>
        /// The refresh vesselmanagement detailstoken
        /// </summary>
        public const string RefreshVesselDetailstoken = "RefreshVesselDetailstoken";

        /// <summary>
        /// The vessel leaving management
        /// </summary>
        public const string VesselLeavingManagement = "02";

        /// <summary>
        /// The vessel entering management
        /// </summary>
        public const string VesselEnteringManagement = "06";

        /// <summary>
        /// The legend title turbo charger1
        /// </summary>
        public const string LegendTitleTurboCharger1 = "TC 1";
        /// <summary>
        /// The legend title turbo charger2
        /// </summary>
        public const string LegendTitleTurboCharger2 = "TC 2";
        /// <summary>
        /// The legend title turbo charger3
        /// </summary>
        public const string LegendTitleTurboCharger3 = "TC 3";
        /// <summary>
        /// The legend title turbo charger4
        /// </summary>
        public const string LegendTitleTurboCharger4 = "TC 4";

        /// <summary>
        /// The maximum load points count
        /// </summary>
        public const int MaxLoadPointsCount = 4;

        /// <summary>
        /// The maximum load points runs count
        /// </summary>
        public const int MaxLoadPointsRunsCount = 2;

        /// <summary>
        /// The generator uses five load points, one more than MaxLoadPointsCount.
        /// </summary>
        public const int GeneratorLoadPointsCount = 5;

        /// <summary>
        /// The refresh monthly performance graph token
        /// </summary>
        public const string RefreshMonthlyPerformanceGraphToken = "RefreshMonthlyPerformanceGraphToken";
        /// <summary>
        /// The refresh monthly performance token
        /// </summary>
        public const string RefreshMonthlyPerformanceToken = "RefreshMonthlyPerformanceToken";

        /// <summary>
        /// The main generator not found error message
        /// </summary>
        public const string MainGeneratorNotFoundErrorMessage = "No main generator found.";

        /// <summary>
        /// The monthly performance saved
        /// </summary>
        public const string MonthlyPerformanceSaved = "Monthly performance saved";

        /// <summary>
        /// The turbo charger description
        /// </summary>
        public const string TurboChargerDescription = "Turbo Charger";
        /// <summary>
        /// The turbo charger unit
        /// </summary>
        public const string TurboChargerUnit = "(T/C RPM)";
        /// <summary>
        /// The air cooler temperature in
        /// </summary>
        public const string AirCoolerTempIn = "Air Cooler Temp In";
        /// <summary>
        /// The air cooler temperature out
        /// </summary>
        public const string AirCoolerTempOut = "Air Cooler Temp Out";
        /// <summary>
        /// The default grade
        /// </summary>
        public const string DefaultGrade = "None";

        /// <summary>
        /// Display label text.
        /// </summary>
        public const string MaxAndCompPressure = "Max. & Compression Pressure";


        /// <summary>
        /// Display label text.
        /// </summary>
        public const string TurboChargerInletAndOutlet = "Turbo Charger Inlet & Outlet";
        /// <summary>
        /// Maximum FuelOil Capacity
        /// </summary>
        public const Double MaximumFuelOil = 5000;
        /// <summary>
        /// Maximum DieselOil Capacity
        /// </summary>
        public const Double MaximumDieselOil = 2000;
        /// <summary>
        /// Maximum GasOil Capacity
        /// </summary>
        public const Double MaximumGasOil = 5000;
        /// <summary>
        /// Maximum LowSulpherFuelOil Capacity
        /// </summary>
        public const Double MaximumLowSulpherFuelOil = 2000;
        /// <summary>
        /// Maximum LiquifiedNaturalGas Capacity
        /// </summary>
        public const Double MaximumLiquifiedNaturalGas = 200000;
        /// <summary>
        /// The add communication
        /// </summary>
        public const string AddCommunication = "Add Communication";

        /// <summary>
        /// The edit communication
        /// </summary>
        public const string EditCommunication = "Edit Communication";

        /// <summary>
        /// The north
        /// </summary>
        public const string North = "N";

        /// <summary>
        /// The south
        /// </summary>
        public const string South = "S";

        /// <summary>
        /// The east
        /// </summary>
        public const string East = "E";

        /// <summary>
        /// The west
        /// </summary>
        public const string West = "W";

        /// <summary>
        /// The get unique vessel
        /// </summary>
        public const string GetUniqueVessel = "GetUniqueVessel";

        /// <summary>
        /// The add management
        /// </summary>
        public const string AddManagement = "Add Management";
        /// <summary>
        /// The edit management
        /// </summary>
        public const string EditManagement = "Edit Management";

        /// <summary>
        /// The highlight graphtoken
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
        /// The set cylinder tab generator details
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
        /// The VesID parameter
        /// </summary>
        public const string VesIdParameter = "VesId";

        /// <summary>
        /// The ComponentID parameter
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
        /// The vessel name
        /// </summary>
        public const string VesselName = "VesselName";

        /// <summary>
        /// The ShipSure install date
        /// </summary>
        public const string ShipsureInstallDate = "ShipsureInstallDate";

        /// <summary>
        /// The component type other
        /// </summary>
        public const string ComponentTypeOther = "Other";

        /// <summary>
        /// The maximum rows cargo tank capacity
        /// </summary>
        public const int MaximumRowsCargoTankCapacity = 16;

        /// <summary>
        /// The maximum rows cargo crane details
        /// </summary>
        public const int MaximumRowsCargoCraneDetails = 6;
        /// <summary>
        /// The mini mum rows tank capacity
        /// </summary>
        public const int MinimumRowsCargoTankCapacity = 1;
        /// <summary>
        /// The maximum file size in bytes
        /// </summary>
        public const long MaxFileSizeInBytes = 51200;
        /// <summary>
        /// The image files filter
        /// </summary>
        public const string ImageFilesFilter = "All supported graphics|*.jpg;*.jpeg;*.png;*.gif|JPEG (*.jpg;*.jpeg)|*.jpg;*.jpeg|Portable Network Graphic (*.png)|*.png";
        /// <summary>
        /// The minimum rows cargo crane details
        /// </summary>
        public const int MinimumRowsCargoCraneDetails = 1;
        /// <summary>
        /// The vessel sewage holding tank add edit view
        /// </summary>
        public const string VesselSewageHoldingTankAddEditView = "VesselSewageHoldingTankAddEditView";

        /// <summary>
        /// The threshold value for maximum pressure
        /// </summary>
        public static readonly decimal ThresholdValueForMaxPressure = 5;

        /// <summary>
        /// The threshold value for exhaust temperature
        /// </summary>
        public static readonly decimal ThresholdValueForExhaustTemperature = 20;

        /// <summary>
        /// The minimum date value
        /// </summary>
        public static DateTime MinDateValue = Convert.ToDateTime("01-01-1753");

        /// <summary>
        /// The maximum date value
        /// </summary>
        public static DateTime MaxDateValue = Convert.ToDateTime("12-12-9999");

        /// <summary>
        /// The add documents
        /// </summary>
        public const string AddDocument = "AddDocument";

        /// <summary>
        /// The delete documents
        /// </summary>
        public const string DeleteDocument = "DeleteDocument";

        /// <summary>
        /// The delete confirmation message
        /// </summary>
        public const string DeleteConfirmationMessage = "Are you sure you want to delete attachment?";

        /// <summary>
        /// The edit geometry
        /// </summary>
        public const string EditGeometry = "EditGeometry";

        /// <summary>
        /// The delete geometry
        /// </summary>
        public const string DeleteGeometry = "DeleteGeometry";
        /// <summary>
        /// The edit union agreement
        /// </summary>
        public const string EditUnionAgreement = "Edit Union Agreement";

        /// <summary>
        /// The delete union agreement
        /// </summary>
        public const string DeleteUnionAgreement = "Delete Union Agreement";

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
        /// The edit crew
        /// </summary>
        public const string EditCrew = "Edit Crew";
        /// <summary>
        /// The standard service geometry
        /// </summary>
        public const string OneCogGeometry = "OneCogGeometry";
        /// <summary>
        /// The refresh dry dock details
        /// </summary>
        public const string RefreshDryDockDetails = "RefreshDryDockDetails";
        /// <summary>
        /// The refresh non trading details
        /// </summary>
        public const string RefreshNonTradingDetails = "RefreshNonTradingDetails";

        /// <summary>
        /// The analytics and dashboard vessels in management report
        /// </summary>
        public const string AnalyticsAndDashboardVesselsInManagementReport = "Analytics_And_Dashboard_Vessels_In_Management_Report";
        /// <summary>
        /// The vessels in management
        /// </summary>
        public const string VesselsInManagement = "Vessels In Management";
        /// <summary>
        /// The report definition standard geometry
        /// </summary>
        public const string ReportDefinitionStandardGeometry = "ReportDefinitionStandardGeometry";

        /// <summary>
        /// The vessel image title
        /// </summary>
        public const string VesselImageTitle = "Vessel Image";
        /// <summary>
        /// The refresh vessel image detail
        /// </summary>
        public const string RefreshVesselImageDetail = "RefreshVesselImageDetail";
        /// <summary>
        /// The eformtype html
        /// </summary>
        public const string EFormTypeHtml = "html";
        /// <summary>
        /// The is vessel application
        /// </summary>
        public const string IsVesselApplication = "IsVesselApplication";
        /// <summary>
        /// The add vessel label
        /// </summary>
        public const string AddVesselLabel = "Vessel";
        /// <summary>
        /// The plus geometry
        /// </summary>
        public const string PlusGeometry = "PlusGeometry";
        /// <summary>
        /// The setup engine logbook label
        /// </summary>
        public const string SetupEngineLogbookLabel = "Setup Engine Logbook";
        /// <summary>
        /// The Setup RENTEVIA label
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
        /// <summary>
        /// The performance analysis engine label
        /// </summary>
        public const string PerformanceAnalysisEngineLabel = "Engine";
        /// <summary>
        /// The performance analysis generator label
        /// </summary>
        public const string PerformanceAnalysisGeneratorLabel = "Generator";
        /// <summary>
        /// The compare performance geometry
        /// </summary>
        public const string ComparePerformanceGeometry = "ComparePerformanceGeometry";
        /// <summary>
        /// The vessel view label
        /// </summary>
        public const string VesselViewLabel = "Vessel Details";

        /// <summary>
        /// Label text shown for the office view.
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

        /// <summary>
        /// The container holds
        /// </summary>
        public const string ContainerHolds = "ContainerHolds";
        /// <summary>
        /// The cargo crane detail
        /// </summary>
        public const string CargoCraneDetail = "CargoCraneDetail";
        /// <summary>
        /// The vessel overview label
        /// </summary>
        public const string VesselOverviewLabel = "Vessel Overview";
        /// <summary>
        /// The vessel geometry
        /// </summary>
        public const string VesselGeometry = "VesselGeometry";
        /// <summary>
        /// Message token matched by exact string.
        /// </summary>
        public const string ManageFleetToken = "ManageFleetToken";
        /// <summary>
        /// Message token matched by exact string.
        /// </summary>
        public const string RefreshOdsEquipmentSetup = "RefreshOdsEquipmentSetup";
    }
}
