/*
 * Collects the navigation of every module area behind one object. The constructor creates one
 * navigation instance per area and hands each the same IModuleService, so every area opens its
 * views through that single service. Callers reach an area through its property, typed as that
 * area's interface, and call one of its methods. In the area classes shown, such a method calls
 * the inherited NavigateToView with a module or dashboard name, a registered view name and, where
 * given, a navigation context or parameter. Every property has a private setter that only this
 * constructor assigns, so each keeps the instance made here for the life of the service.
 */
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation
{
    /// <summary>
    /// The navigation of every module area.
    /// </summary>
    public class ModuleNavigationService : IModuleNavigationService
    {
        /// <summary>
        /// Creates the navigation of each area over <paramref name="moduleService"/>.
        /// </summary>
        public ModuleNavigationService(IModuleService moduleService)
        {
            // Each area is built from the same moduleService argument, which is passed on here
            // without a null check. Adding an area means adding a line here and a property below.
            // The property is typed as the area's interface, so callers depend only on that
            // interface and not on the concrete class.
            PlannedMaintenance = new EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PlannedMaintenanceNavigation(moduleService);
            Common = new EvraTo.Framework.Common.ModuleNavigation.Common.CommonNavigation(moduleService);
            Vessel = new EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselNavigation(moduleService);
            EnvironmentalManagement = new EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementNavigation(moduleService);
            Ledger = new EvraTo.Framework.Common.ModuleNavigation.Ledger.LedgerNavigation(moduleService);
            VoyageReporting = new EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageReportingNavigation(moduleService);
            GrossPayroll = new EvraTo.Framework.Common.ModuleNavigation.GrossPayroll.GrossPayrollNavigation(moduleService);
            SalesInvoicing = new EvraTo.Framework.Common.ModuleNavigation.SalesInvoicing.SalesInvoicingNavigation(moduleService);
            Inspection = new EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigation(moduleService);
            DefectManager = new EvraTo.Framework.Common.ModuleNavigation.DefectManager.DefectManagerNavigation(moduleService);
            HotelDefectManager = new EvraTo.Framework.Common.ModuleNavigation.HotelDefectManager.HotelDefectManagerNavigation(moduleService);
            Invoicing = new EvraTo.Framework.Common.ModuleNavigation.Invoicing.InvoicingNavigation(moduleService);
            Purchasing = new EvraTo.Framework.Common.ModuleNavigation.Purchasing.PurchasingNavigation(moduleService);
            Crew = new EvraTo.Framework.Common.ModuleNavigation.Crew.CrewNavigation(moduleService);
            HazOcs = new EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsNavigation(moduleService);
            JobSafetyAnalysis = new EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JobSafetyAnalysisNavigation(moduleService);
            CrewMaintenance = new EvraTo.Framework.Common.ModuleNavigation.CrewMaintenance.CrewMaintenanceNavigation(moduleService);
            WorkAndRest = new EvraTo.Framework.Common.ModuleNavigation.WorkAndRest.WorkAndRestNavigation(moduleService);
            AccountMaintenance = new EvraTo.Framework.Common.ModuleNavigation.AccountMaintenance.AccountMaintenanceNavigation(moduleService);
            // PMSLibraryNavigationParameter and MarineMaintenanceStartParameter in the
            // MarineMaintenance namespace are plain bags of settable properties with no checks.
            // PMSLibraryNavigationParameter types ParentId, VesselIds and OnComponentsSelected as
            // object, so their real types are known only to the code that sets and reads them.
            MarineMaintenance = new EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceNavigation(moduleService);
            InventoryLandingForm = new EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.InventoryLandingFormNavigation(moduleService);
            OnboardCrewing = new EvraTo.Framework.Common.ModuleNavigation.OnboardCrewing.OnboardCrewingNavigation(moduleService);
            EngineLogBook = new EvraTo.Framework.Common.ModuleNavigation.EngineLogBook.EngineLogBookNavigation(moduleService);
            Security = new EvraTo.Framework.Common.ModuleNavigation.Security.SecurityNavigation(moduleService);
            Certificates = new EvraTo.Framework.Common.ModuleNavigation.Certificates.CertificatesNavigation(moduleService);
            DocumentManager = new EvraTo.Framework.Common.ModuleNavigation.DocumentManager.DocumentManagerNavigation(moduleService);
            CrewRiskAssessment = new EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment.CrewRiskAssessmentNavigation(moduleService);
            DatabaseReplication = new EvraTo.Framework.Common.ModuleNavigation.DatabaseReplication.DatabaseReplicationNavigation(moduleService);
            ManagementOfChange = new EvraTo.Framework.Common.ModuleNavigation.ManagementOfChange.ManagementOfChangeNavigation(moduleService);
            Insurance = new EvraTo.Framework.Common.ModuleNavigation.Insurance.InsuranceNavigation(moduleService);
            PositionList = new EvraTo.Framework.Common.ModuleNavigation.PositionList.PositionListNavigation(moduleService);
            AccountsPayable = new EvraTo.Framework.Common.ModuleNavigation.AccountsPayable.AccountsPayableNavigation(moduleService);
            PortPlanning = new EvraTo.Framework.Common.ModuleNavigation.PortPlanning.PortPlanningNavigation(moduleService);
            // This property does not follow the pattern of naming a property after its area alone.
            // It ends in Navigation, as do CrewHOBNavigation, DundasBINavigation,
            // SSTechnicalManagerDashboardNavigation, TechnicalManagerDashboardNavigation and
            // DrydockNavigation. The properties carry inheritdoc, so each name has to keep
            // matching the interface member it implements.
            SuperintendentDashboardNavigation = new EvraTo.Framework.Common.ModuleNavigation.SuperintendentDashboard.SuperintendentDashboardNavigation(moduleService);
            GeneralMaintenance = new EvraTo.Framework.Common.ModuleNavigation.GeneralMaintenance.GeneralMaintenanceNavigation(moduleService);
            Reports = new EvraTo.Framework.Common.ModuleNavigation.Reports.ReportsNavigation(moduleService);
            ProcurementMaintenance = new EvraTo.Framework.Common.ModuleNavigation.ProcurementMaintenance.ProcurementMaintenanceNavigation(moduleService);
            Home = new EvraTo.Framework.Common.ModuleNavigation.Home.HomeNavigation(moduleService);
            CrewHOBNavigation = new EvraTo.Framework.Common.ModuleNavigation.CrewHOB.CrewHOBNavigation(moduleService);
            ProcurementTOM = new EvraTo.Framework.Common.ModuleNavigation.ProcurementTOM.ProcurementTOMNavigation(moduleService);
            DundasBINavigation = new EvraTo.Framework.Common.ModuleNavigation.DundasBI.DundasBINavigation(moduleService);
            SSTechnicalManagerDashboardNavigation = new EvraTo.Framework.Common.ModuleNavigation.SSTechnicalManagerDashboard.SSTechnicalManagerDashboardNavigation(moduleService);
            OfficeManagementOfChange = new EvraTo.Framework.Common.ModuleNavigation.OfficeManagementOfChange.OfficeManagementOfChangeNavigation(moduleService);
            DrillsAndCampaigns = new EvraTo.Framework.Common.ModuleNavigation.DrillsAndCampaigns.DrillsAndCampaignsNavigation(moduleService);
            OperationalRiskAnalyzer = new EvraTo.Framework.Common.ModuleNavigation.OperationalRiskAnalyzer.OperationalRiskAnalyzerNavigation(moduleService);
            SentinelDashboard = new EvraTo.Framework.Common.ModuleNavigation.SentinelDashboard.SentinelDashboardNavigation(moduleService);
            PcInventory = new EvraTo.Framework.Common.ModuleNavigation.PcInventory.PcInventoryNavigation(moduleService);
            // OfficeInspectionNavigation registers under the area name OfficeInspection and opens
            // both of its views in the OfficeInspection module. The dashboard view takes no
            // parameter. The start-existing view takes an OfficeInspectionsStartParameters, whose
            // period, vessel, inspection, filter, menu type and selected tab are fixed when it is
            // constructed because its setters are private. menuType and selectedTab default to
            // null when the caller leaves them out.
            OfficeInspection = new EvraTo.Framework.Common.ModuleNavigation.OfficeInspection.OfficeInspectionNavigation(moduleService);
            // MobilisationOverviewNavigation opens all three of its views in
            // MobilisationOverviewDashboard. The crew-pool vessel details dialog gets the
            // navigation context plus the cell identifier string as its parameter. The
            // released-crew view gets only the caller's object, and the scheduled-activity view
            // gets only the caller's string-to-object dictionary. The method names differ from the
            // view names they open: for example, the released-crew method opens
            // CrewReleasedDetailsView.
            MobilisationOverview = new EvraTo.Framework.Common.ModuleNavigation.MobilisationOverview.MobilisationOverviewNavigation(moduleService);
            TechnicalManagerDashboardNavigation = new EvraTo.Framework.Common.ModuleNavigation.TechnicalManagerDashboard.TechnicalManagerDashboardNavigation(moduleService);
            Settings = new EvraTo.Framework.Common.ModuleNavigation.Settings.SettingsNavigation(moduleService);
            // OfficeHazOccNavigation uses OfficeHazOcc both as its area name and as the module
            // name of its two views. Each of its methods forwards the caller's object unchanged as
            // the view parameter, so the type the view expects is not checked here.
            // NavigateToOfficeStartExisting opens OfficeStartExistingView.
            OfficeHazOcc = new EvraTo.Framework.Common.ModuleNavigation.OfficeHazOcc.OfficeHazOccNavigation(moduleService);
            // MasterPlannerNavigation opens both of its views in MasterPlannerDashboard with the
            // caller's navigation context. For the solved berth detail dialog it builds a string
            // dictionary with the keys RequestId, VesselId and PlanningCellId. vesselId and
            // planningCellId are objects turned into text with ?.ToString(), so a null id gives a
            // null value under its key instead of an exception. For example, vesselId 42 with
            // planningCellId null gives VesselId "42" and PlanningCellId null. The optimiser
            // result method opens OptimiserResultStartView with no extra parameter.
            MasterPlanner = new EvraTo.Framework.Common.ModuleNavigation.MasterPlanner.MasterPlannerNavigation(moduleService);
            WeeklyMinutes = new EvraTo.Framework.Common.ModuleNavigation.WeeklyMinutes.WeeklyMinutesNavigation(moduleService);
            RiskManager = new EvraTo.Framework.Common.ModuleNavigation.RiskManager.RiskManagerNavigation(moduleService);
            PurchasingInterfaceMonitoring = new EvraTo.Framework.Common.ModuleNavigation.PurchasingInterfaceMonitoring.PurchasingInterfaceMonitoringNavigation(moduleService);
            PlanningManagerDashboard = new EvraTo.Framework.Common.ModuleNavigation.PlanningManagerDashboard.PlanningManagerDashboardNavigation(moduleService);
            DrydockNavigation = new EvraTo.Framework.Common.ModuleNavigation.Drydock.DrydockNavigation(moduleService);
            // No area in this constructor receives another area or reads a property set earlier.
            // Each one takes only moduleService, so the order of these assignments creates no
            // dependency between areas here.
            CrewCheckOut = new EvraTo.Framework.Common.ModuleNavigation.CrewCheckOut.CrewCheckOutNavigation(moduleService);
        }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.IPlannedMaintenanceNavigation PlannedMaintenance { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.Common.ICommonNavigation Common { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.Vessel.IVesselNavigation Vessel { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.IEnvironmentalManagementNavigation EnvironmentalManagement { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.Ledger.ILedgerNavigation Ledger { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.IVoyageReportingNavigation VoyageReporting { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.GrossPayroll.IGrossPayrollNavigation GrossPayroll { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.SalesInvoicing.ISalesInvoicingNavigation SalesInvoicing { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.Inspection.IInspectionNavigation Inspection { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.DefectManager.IDefectManagerNavigation DefectManager { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.HotelDefectManager.IHotelDefectManagerNavigation HotelDefectManager { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.Invoicing.IInvoicingNavigation Invoicing { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.Purchasing.IPurchasingNavigation Purchasing { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.Crew.ICrewNavigation Crew { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.HazOcs.IHazOcsNavigation HazOcs { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.IJobSafetyAnalysisNavigation JobSafetyAnalysis { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.CrewMaintenance.ICrewMaintenanceNavigation CrewMaintenance { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.WorkAndRest.IWorkAndRestNavigation WorkAndRest { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.AccountMaintenance.IAccountMaintenanceNavigation AccountMaintenance { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.IMarineMaintenanceNavigation MarineMaintenance { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.IInventoryLandingFormNavigation InventoryLandingForm { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.OnboardCrewing.IOnboardCrewingNavigation OnboardCrewing { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.EngineLogBook.IEngineLogBookNavigation EngineLogBook { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.Security.ISecurityNavigation Security { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.Certificates.ICertificatesNavigation Certificates { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.DocumentManager.IDocumentManagerNavigation DocumentManager { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment.ICrewRiskAssessmentNavigation CrewRiskAssessment { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.DatabaseReplication.IDatabaseReplicationNavigation DatabaseReplication { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.ManagementOfChange.IManagementOfChangeNavigation ManagementOfChange { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.Insurance.IInsuranceNavigation Insurance { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.PositionList.IPositionListNavigation PositionList { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.AccountsPayable.IAccountsPayableNavigation AccountsPayable { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.PortPlanning.IPortPlanningNavigation PortPlanning { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.SuperintendentDashboard.ISuperintendentDashboardNavigation SuperintendentDashboardNavigation { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.GeneralMaintenance.IGeneralMaintenanceNavigation GeneralMaintenance { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.Reports.IReportsNavigation Reports { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.ProcurementMaintenance.IProcurementMaintenanceNavigation ProcurementMaintenance { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.Home.IHomeNavigation Home { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.CrewHOB.ICrewHOBNavigation CrewHOBNavigation { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.ProcurementTOM.IProcurementTOMNavigation ProcurementTOM { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.DundasBI.IDundasBINavigation DundasBINavigation { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.SSTechnicalManagerDashboard.ISSTechnicalManagerDashboardNavigation SSTechnicalManagerDashboardNavigation { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.OfficeManagementOfChange.IOfficeManagementOfChangeNavigation OfficeManagementOfChange { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.DrillsAndCampaigns.IDrillsAndCampaignsNavigation DrillsAndCampaigns { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.OperationalRiskAnalyzer.IOperationalRiskAnalyzerNavigation OperationalRiskAnalyzer { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.SentinelDashboard.ISentinelDashboardNavigation SentinelDashboard { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.PcInventory.IPcInventoryNavigation PcInventory { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.OfficeInspection.IOfficeInspectionNavigation OfficeInspection { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.MobilisationOverview.IMobilisationOverviewNavigation MobilisationOverview { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.TechnicalManagerDashboard.ITechnicalManagerDashboardNavigation TechnicalManagerDashboardNavigation { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.Settings.ISettingsNavigation Settings { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.OfficeHazOcc.IOfficeHazOccNavigation OfficeHazOcc { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.MasterPlanner.IMasterPlannerNavigation MasterPlanner { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.WeeklyMinutes.IWeeklyMinutesNavigation WeeklyMinutes { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.RiskManager.IRiskManagerNavigation RiskManager { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.PurchasingInterfaceMonitoring.IPurchasingInterfaceMonitoringNavigation PurchasingInterfaceMonitoring { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.PlanningManagerDashboard.IPlanningManagerDashboardNavigation PlanningManagerDashboard { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.Drydock.IDrydockNavigation DrydockNavigation { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ModuleNavigation.CrewCheckOut.ICrewCheckOutNavigation CrewCheckOut { get; private set; }
    }
}
