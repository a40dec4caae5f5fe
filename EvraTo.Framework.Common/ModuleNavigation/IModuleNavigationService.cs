namespace EvraTo.Framework.Common.ModuleNavigation
{
    /// <summary>
    /// The navigation of every module area: each property opens that area's views.
    /// </summary>
    public interface IModuleNavigationService
    {
        /// <summary>
        /// Gets the navigation of the PlannedMaintenance area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.IPlannedMaintenanceNavigation PlannedMaintenance { get; }

        /// <summary>
        /// Gets the navigation of the Common area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.Common.ICommonNavigation Common { get; }

        /// <summary>
        /// Gets the navigation of the Vessel area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.Vessel.IVesselNavigation Vessel { get; }

        /// <summary>
        /// Gets the navigation of the EnvironmentalManagement area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.IEnvironmentalManagementNavigation EnvironmentalManagement { get; }

        /// <summary>
        /// Gets the navigation of the Ledger area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.Ledger.ILedgerNavigation Ledger { get; }

        /// <summary>
        /// Gets the navigation of the VoyageReporting area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.IVoyageReportingNavigation VoyageReporting { get; }

        /// <summary>
        /// Gets the navigation of the GrossPayroll area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.GrossPayroll.IGrossPayrollNavigation GrossPayroll { get; }

        /// <summary>
        /// Gets the navigation of the SalesInvoicing area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.SalesInvoicing.ISalesInvoicingNavigation SalesInvoicing { get; }

        /// <summary>
        /// Gets the navigation of the Inspection area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.Inspection.IInspectionNavigation Inspection { get; }

        /// <summary>
        /// Gets the navigation of the DefectManager area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.DefectManager.IDefectManagerNavigation DefectManager { get; }

        /// <summary>
        /// Gets the navigation of the HotelDefectManager area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.HotelDefectManager.IHotelDefectManagerNavigation HotelDefectManager { get; }

        /// <summary>
        /// Gets the navigation of the Invoicing area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.Invoicing.IInvoicingNavigation Invoicing { get; }

        /// <summary>
        /// Gets the navigation of the Purchasing area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.Purchasing.IPurchasingNavigation Purchasing { get; }

        /// <summary>
        /// Gets the navigation of the Crew area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.Crew.ICrewNavigation Crew { get; }

        /// <summary>
        /// Gets the navigation of the HazOcs area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.HazOcs.IHazOcsNavigation HazOcs { get; }

        /// <summary>
        /// Gets the navigation of the JobSafetyAnalysis area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.IJobSafetyAnalysisNavigation JobSafetyAnalysis { get; }

        /// <summary>
        /// Gets the navigation of the CrewMaintenance area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.CrewMaintenance.ICrewMaintenanceNavigation CrewMaintenance { get; }

        /// <summary>
        /// Gets the navigation of the WorkAndRest area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.WorkAndRest.IWorkAndRestNavigation WorkAndRest { get; }

        /// <summary>
        /// Gets the navigation of the AccountMaintenance area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.AccountMaintenance.IAccountMaintenanceNavigation AccountMaintenance { get; }

        /// <summary>
        /// Gets the navigation of the MarineMaintenance area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.IMarineMaintenanceNavigation MarineMaintenance { get; }

        /// <summary>
        /// Gets the navigation of the InventoryLandingForm area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.IInventoryLandingFormNavigation InventoryLandingForm { get; }

        /// <summary>
        /// Gets the navigation of the OnboardCrewing area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.OnboardCrewing.IOnboardCrewingNavigation OnboardCrewing { get; }

        /// <summary>
        /// Gets the navigation of the EngineLogBook area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.EngineLogBook.IEngineLogBookNavigation EngineLogBook { get; }

        /// <summary>
        /// Gets the navigation of the Security area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.Security.ISecurityNavigation Security { get; }

        /// <summary>
        /// Gets the navigation of the Certificates area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.Certificates.ICertificatesNavigation Certificates { get; }

        /// <summary>
        /// Gets the navigation of the DocumentManager area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.DocumentManager.IDocumentManagerNavigation DocumentManager { get; }

        /// <summary>
        /// Gets the navigation of the CrewRiskAssessment area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment.ICrewRiskAssessmentNavigation CrewRiskAssessment { get; }

        /// <summary>
        /// Gets the navigation of the DatabaseReplication area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.DatabaseReplication.IDatabaseReplicationNavigation DatabaseReplication { get; }

        /// <summary>
        /// Gets the navigation of the ManagementOfChange area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.ManagementOfChange.IManagementOfChangeNavigation ManagementOfChange { get; }

        /// <summary>
        /// Gets the navigation of the Insurance area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.Insurance.IInsuranceNavigation Insurance { get; }

        /// <summary>
        /// Gets the navigation of the PositionList area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.PositionList.IPositionListNavigation PositionList { get; }

        /// <summary>
        /// Gets the navigation of the AccountsPayable area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.AccountsPayable.IAccountsPayableNavigation AccountsPayable { get; }

        /// <summary>
        /// Gets the navigation of the PortPlanning area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.PortPlanning.IPortPlanningNavigation PortPlanning { get; }

        /// <summary>
        /// Gets the navigation of the SuperintendentDashboard area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.SuperintendentDashboard.ISuperintendentDashboardNavigation SuperintendentDashboardNavigation { get; }

        /// <summary>
        /// Gets the navigation of the GeneralMaintenance area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.GeneralMaintenance.IGeneralMaintenanceNavigation GeneralMaintenance { get; }

        /// <summary>
        /// Gets the navigation of the Reports area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.Reports.IReportsNavigation Reports { get; }

        /// <summary>
        /// Gets the navigation of the ProcurementMaintenance area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.ProcurementMaintenance.IProcurementMaintenanceNavigation ProcurementMaintenance { get; }

        /// <summary>
        /// Gets the navigation of the Home area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.Home.IHomeNavigation Home { get; }

        /// <summary>
        /// Gets the navigation of the CrewHOB area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.CrewHOB.ICrewHOBNavigation CrewHOBNavigation { get; }

        /// <summary>
        /// Gets the navigation of the ProcurementTOM area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.ProcurementTOM.IProcurementTOMNavigation ProcurementTOM { get; }

        /// <summary>
        /// Gets the navigation of the DundasBI area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.DundasBI.IDundasBINavigation DundasBINavigation { get; }

        /// <summary>
        /// Gets the navigation of the SSTechnicalManagerDashboard area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.SSTechnicalManagerDashboard.ISSTechnicalManagerDashboardNavigation SSTechnicalManagerDashboardNavigation { get; }

        /// <summary>
        /// Gets the navigation of the OfficeManagementOfChange area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.OfficeManagementOfChange.IOfficeManagementOfChangeNavigation OfficeManagementOfChange { get; }

        /// <summary>
        /// Gets the navigation of the DrillsAndCampaigns area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.DrillsAndCampaigns.IDrillsAndCampaignsNavigation DrillsAndCampaigns { get; }

        /// <summary>
        /// Gets the navigation of the OperationalRiskAnalyzer area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.OperationalRiskAnalyzer.IOperationalRiskAnalyzerNavigation OperationalRiskAnalyzer { get; }

        /// <summary>
        /// Gets the navigation of the SentinelDashboard area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.SentinelDashboard.ISentinelDashboardNavigation SentinelDashboard { get; }

        /// <summary>
        /// Gets the navigation of the PcInventory area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.PcInventory.IPcInventoryNavigation PcInventory { get; }

        /// <summary>
        /// Gets the navigation of the OfficeInspection area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.OfficeInspection.IOfficeInspectionNavigation OfficeInspection { get; }

        /// <summary>
        /// Gets the navigation of the MobilisationOverview area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.MobilisationOverview.IMobilisationOverviewNavigation MobilisationOverview { get; }

        /// <summary>
        /// Gets the navigation of the TechnicalManagerDashboard area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.TechnicalManagerDashboard.ITechnicalManagerDashboardNavigation TechnicalManagerDashboardNavigation { get; }

        /// <summary>
        /// Gets the navigation of the Settings area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.Settings.ISettingsNavigation Settings { get; }

        /// <summary>
        /// Gets the navigation of the OfficeHazOcc area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.OfficeHazOcc.IOfficeHazOccNavigation OfficeHazOcc { get; }

        /// <summary>
        /// Gets the navigation of the MasterPlanner area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.MasterPlanner.IMasterPlannerNavigation MasterPlanner { get; }

        /// <summary>
        /// Gets the navigation of the WeeklyMinutes area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.WeeklyMinutes.IWeeklyMinutesNavigation WeeklyMinutes { get; }

        /// <summary>
        /// Gets the navigation of the RiskManager area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.RiskManager.IRiskManagerNavigation RiskManager { get; }

        /// <summary>
        /// Gets the navigation of the PurchasingInterfaceMonitoring area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.PurchasingInterfaceMonitoring.IPurchasingInterfaceMonitoringNavigation PurchasingInterfaceMonitoring { get; }

        /// <summary>
        /// Gets the navigation of the PlanningManagerDashboard area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.PlanningManagerDashboard.IPlanningManagerDashboardNavigation PlanningManagerDashboard { get; }

        /// <summary>
        /// Gets the navigation of the Drydock area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.Drydock.IDrydockNavigation DrydockNavigation { get; }

        /// <summary>
        /// Gets the navigation of the CrewCheckOut area.
        /// </summary>
        EvraTo.Framework.Common.ModuleNavigation.CrewCheckOut.ICrewCheckOutNavigation CrewCheckOut { get; }
    }
}
