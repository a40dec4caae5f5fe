using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.DataServices.WebApiServices;

namespace EvraTo.Framework.Common.DataServices
{
    public partial class DataService
    {
        /// <inheritdoc/>
        public IAccountLedgerOMNI AccountLedgerOMNI => GetClient<IAccountLedgerOMNI>();

        /// <inheritdoc/>
        public IAccountServiceAPI AccountServiceAPI => GetClient<IAccountServiceAPI>();

        /// <inheritdoc/>
        public IAccountServiceOMNI AccountServiceOMNI => GetClient<IAccountServiceOMNI>();

        /// <inheritdoc/>
        public IAccountingChartAPI AccountingChartAPI => GetClient<IAccountingChartAPI>();

        /// <inheritdoc/>
        public IAccountsServiceCoreAPI AccountsServiceCoreAPI => GetClient<IAccountsServiceCoreAPI>();

        /// <inheritdoc/>
        public IAnalysisService AnalysisService => GetClient<IAnalysisService>();

        /// <inheritdoc/>
        public IClassSocietyIntegration ClassSocietyIntegration => GetClient<IClassSocietyIntegration>();

        /// <inheritdoc/>
        public ICompanyAPI CompanyAPI => GetClient<ICompanyAPI>();

        /// <inheritdoc/>
        public IComplianceAPI ComplianceAPI => GetClient<IComplianceAPI>();

        /// <inheritdoc/>
        public ICrewAPI CrewAPI => GetClient<ICrewAPI>();

        /// <inheritdoc/>
        public ICrewAttendanceAPI CrewAttendanceAPI => GetClient<ICrewAttendanceAPI>();

        /// <inheritdoc/>
        public ICrewComplianceAPI CrewComplianceAPI => GetClient<ICrewComplianceAPI>();

        /// <inheritdoc/>
        public ICrewExpensesService CrewExpensesService => GetClient<ICrewExpensesService>();

        /// <inheritdoc/>
        public ICrewFly2cService CrewFly2cService => GetClient<ICrewFly2cService>();

        /// <inheritdoc/>
        public ICrewHOBService CrewHOBService => GetClient<ICrewHOBService>();

        /// <inheritdoc/>
        public ICrewNotificationService CrewNotificationService => GetClient<ICrewNotificationService>();

        /// <inheritdoc/>
        public ICrewOnboardAPI CrewOnboardAPI => GetClient<ICrewOnboardAPI>();

        /// <inheritdoc/>
        public ICrewPayrollAPI CrewPayrollAPI => GetClient<ICrewPayrollAPI>();

        /// <inheritdoc/>
        public ICrewPlanningAPI CrewPlanningAPI => GetClient<ICrewPlanningAPI>();

        /// <inheritdoc/>
        public ICrewTravelAPI CrewTravelAPI => GetClient<ICrewTravelAPI>();

        /// <inheritdoc/>
        public ICrewingServiceCoreAPI CrewingDataserviceAPI => GetClient<ICrewingServiceCoreAPI>();

        /// <inheritdoc/>
        public ICrewingWestDataserviceAPI CrewingWestDataserviceAPI => GetClient<ICrewingWestDataserviceAPI>();

        /// <inheritdoc/>
        public ISSDocumentManagerAPI DocumentManagerAPI => GetClient<ISSDocumentManagerAPI>();

        /// <inheritdoc/>
        public IDocumentManagerCoreAPI DocumentManagerCoreAPI => GetClient<IDocumentManagerCoreAPI>();

        /// <inheritdoc/>
        public IDocumentProcessingClient DocumentProcessingClient => GetClient<IDocumentProcessingClient>();

        /// <inheritdoc/>
        public IDocumentService DocumentService => GetClient<IDocumentService>();

        /// <inheritdoc/>
        public IDrydockServiceAPI DrydockServiceAPI => GetClient<IDrydockServiceAPI>();

        /// <inheritdoc/>
        public IEformVesselServiceCoreAPI EformVesselServiceCoreAPI => GetClient<IEformVesselServiceCoreAPI>();

        /// <inheritdoc/>
        public IFENNODEXSecurityAPI FENNODEXSecurityAPI => GetClient<IFENNODEXSecurityAPI>();

        /// <inheritdoc/>
        public IFinanceDashboardService FinanceDashboardService => GetClient<IFinanceDashboardService>();

        /// <inheritdoc/>
        public IFleetAPI FleetAPI => GetClient<IFleetAPI>();

        /// <inheritdoc/>
        public IGlobalSettingAPI GlobalSettingAPI => GetClient<IGlobalSettingAPI>();

        /// <inheritdoc/>
        public IGrossPayrollServiceCoreAPI GrossPayrollServiceCoreAPI => GetClient<IGrossPayrollServiceCoreAPI>();

        /// <inheritdoc/>
        public IHSEQManagerDashboardService HSEQManagerDashboardService => GetClient<IHSEQManagerDashboardService>();

        /// <inheritdoc/>
        public IInspectionManagerAPI InspectionManagerAPI => GetClient<IInspectionManagerAPI>();

        /// <inheritdoc/>
        public IInsuranceAPI InsuranceAPI => GetClient<IInsuranceAPI>();

        /// <inheritdoc/>
        public IInvoiceAPI InvoiceAPI => GetClient<IInvoiceAPI>();

        /// <inheritdoc/>
        public IItemsAPI ItemsAPI => GetClient<IItemsAPI>();

        /// <inheritdoc/>
        public IJSReportManagementAPI JSReportManagementAPI => GetClient<IJSReportManagementAPI>();

        /// <inheritdoc/>
        public IMaintainerService MaintainerService => GetClient<IMaintainerService>();

        /// <inheritdoc/>
        public IMocAPI MocAPI => GetClient<IMocAPI>();

        /// <inheritdoc/>
        public INationalityAPI NationalityAPI => GetClient<INationalityAPI>();

        /// <inheritdoc/>
        public IOfficeInspectionService OfficeInspectionService => GetClient<IOfficeInspectionService>();

        /// <inheritdoc/>
        public IOfficeMOCServiceCoreAPI OfficeMOCServiceCoreAPI => GetClient<IOfficeMOCServiceCoreAPI>();

        /// <inheritdoc/>
        public IPMSComponentAPI PMSComponentAPI => GetClient<IPMSComponentAPI>();

        /// <inheritdoc/>
        public IPMSLibraryService PMSLibraryService => GetClient<IPMSLibraryService>();

        /// <inheritdoc/>
        public IPortCallService PortCallService => GetClient<IPortCallService>();

        /// <inheritdoc/>
        public IPortPlanningService PortPlanningService => GetClient<IPortPlanningService>();

        /// <inheritdoc/>
        public IProcurementServiceAPI ProcurementServiceAPI => GetClient<IProcurementServiceAPI>();

        /// <inheritdoc/>
        public IPurchaseOrderAPI PurchaseOrderAPI => GetClient<IPurchaseOrderAPI>();

        /// <inheritdoc/>
        public IPurchasingServiceCoreAPI PurchasingDataserviceAPI => GetClient<IPurchasingServiceCoreAPI>();

        /// <inheritdoc/>
        public IReplicationCoreAPI ReplicationCoreAPI => GetClient<IReplicationCoreAPI>();

        /// <inheritdoc/>
        public IReportMaintainerService ReportMaintainerService => GetClient<IReportMaintainerService>();

        /// <inheritdoc/>
        public IRoutingForVesselService RoutingForVesselService => GetClient<IRoutingForVesselService>();

        /// <inheritdoc/>
        public ISSCatalogueAPI SSCatalogueAPI => GetClient<ISSCatalogueAPI>();

        /// <inheritdoc/>
        public ISSCertificateManagerAPI SSCertificateManagerAPI => GetClient<ISSCertificateManagerAPI>();

        /// <inheritdoc/>
        public ISSCrewingAPI SSCrewingAPI => GetClient<ISSCrewingAPI>();

        /// <inheritdoc/>
        public ISSDefectManagerAPI SSDefectManagerAPI => GetClient<ISSDefectManagerAPI>();

        /// <inheritdoc/>
        public ISSDrillCampaignMaintainerAPI SSDrillCampaignMaintainerAPI => GetClient<ISSDrillCampaignMaintainerAPI>();

        /// <inheritdoc/>
        public ISSEntityPurchasingAPI SSEntityPurchasingAPI => GetClient<ISSEntityPurchasingAPI>();

        /// <inheritdoc/>
        public ISSFinanceAPI SSFinanceAPI => GetClient<ISSFinanceAPI>();

        /// <inheritdoc/>
        public ISSHotelDefectManagerAPI SSHotelDefectManagerAPI => GetClient<ISSHotelDefectManagerAPI>();

        /// <inheritdoc/>
        public ISSInsuranceClaimAPI SSInsuranceClaimAPI => GetClient<ISSInsuranceClaimAPI>();

        /// <inheritdoc/>
        public ISSMarineAPI SSMarineAPI => GetClient<ISSMarineAPI>();

        /// <inheritdoc/>
        public ISSMarineDaughterCraftAPI SSMarineDaughterCraftAPI => GetClient<ISSMarineDaughterCraftAPI>();

        /// <inheritdoc/>
        public ISSMarineDocumentAPI SSMarineDocumentAPI => GetClient<ISSMarineDocumentAPI>();

        /// <inheritdoc/>
        public ISSMarineMaintainerAPI SSMarineMaintainerAPI => GetClient<ISSMarineMaintainerAPI>();

        /// <inheritdoc/>
        public ISSMarinePMSInventoryAPI SSMarinePMSInventoryAPI => GetClient<ISSMarinePMSInventoryAPI>();

        /// <inheritdoc/>
        public ISSMarinePMSJobAPI SSMarinePMSJobAPI => GetClient<ISSMarinePMSJobAPI>();

        /// <inheritdoc/>
        public ISSMarinePMSOrdersAPI SSMarinePMSOrdersAPI => GetClient<ISSMarinePMSOrdersAPI>();

        /// <inheritdoc/>
        public ISSMarineVesselPerformanceAPI SSMarineVesselPerformanceAPI => GetClient<ISSMarineVesselPerformanceAPI>();

        /// <inheritdoc/>
        public ISSMarineVoyageReportingAPI SSMarineVoyageReportingAPI => GetClient<ISSMarineVoyageReportingAPI>();

        /// <inheritdoc/>
        public ISSMarineWorkAndRestAPI SSMarineWorkAndRestAPI => GetClient<ISSMarineWorkAndRestAPI>();

        /// <inheritdoc/>
        public ISSMarineWorkBasketAPI SSMarineWorkBasketAPI => GetClient<ISSMarineWorkBasketAPI>();

        /// <inheritdoc/>
        public ISSMarketplaceAPI SSMarketplaceAPI => GetClient<ISSMarketplaceAPI>();

        /// <inheritdoc/>
        public ISSSentinelAPI SSSentinelAPI => GetClient<ISSSentinelAPI>();

        /// <inheritdoc/>
        public ISSSharedAPI SSSharedAPI => GetClient<ISSSharedAPI>();

        /// <inheritdoc/>
        public ISSShipsureBI SSShipsureBI => GetClient<ISSShipsureBI>();

        /// <inheritdoc/>
        public ISSVesselInspectionManagerAPI SSVesselInspectionManagerAPI => GetClient<ISSVesselInspectionManagerAPI>();

        /// <inheritdoc/>
        public ISSVesselPurchasingAPI SSVesselPurchasingAPI => GetClient<ISSVesselPurchasingAPI>();

        /// <inheritdoc/>
        public ISSWorkPlanningAPI SSWorkPlanningAPI => GetClient<ISSWorkPlanningAPI>();

        /// <inheritdoc/>
        public ISalesOrderServiceCoreAPI SalesOrderServiceCoreAPI => GetClient<ISalesOrderServiceCoreAPI>();

        /// <inheritdoc/>
        public IShipsureMaintainerService ShipsureMaintainerService => GetClient<IShipsureMaintainerService>();

        /// <inheritdoc/>
        public IVGroupDocumentServiceAPI SolmeLixDocumentServiceAPI => GetClient<IVGroupDocumentServiceAPI>();

        /// <inheritdoc/>
        public ISuperintendentDashboardService SuperintendentDashboardService => GetClient<ISuperintendentDashboardService>();

        /// <inheritdoc/>
        public ITechnicalManagerDashboardService TechnicalManagerDashboardService => GetClient<ITechnicalManagerDashboardService>();

        /// <inheritdoc/>
        public IVChatServiceAPI VChatServiceAPI => GetClient<IVChatServiceAPI>();

        /// <inheritdoc/>
        public IVCompanyAPI VCompanyAPI => GetClient<IVCompanyAPI>();

        /// <inheritdoc/>
        public IVDocumentAPI VDocumentAPI => GetClient<IVDocumentAPI>();

        /// <inheritdoc/>
        public IVHelpAPI VHelpAPI => GetClient<IVHelpAPI>();

        /// <inheritdoc/>
        public IVLinkServiceAPI VLinkServiceAPI => GetClient<IVLinkServiceAPI>();

        /// <inheritdoc/>
        public IVSSSecurityAPI VSSSecurityAPI => GetClient<IVSSSecurityAPI>();

        /// <inheritdoc/>
        public IVSecurityAPI VSecurityAPI => GetClient<IVSecurityAPI>();

        /// <inheritdoc/>
        public IVUtilitiesAPI VUtilitiesAPI => GetClient<IVUtilitiesAPI>();

        /// <inheritdoc/>
        public IVVoyageAPI VVoyageAPI => GetClient<IVVoyageAPI>();

        /// <inheritdoc/>
        public IVesselAPI VesselAPI => GetClient<IVesselAPI>();

        /// <inheritdoc/>
        public IVesselDrillAndCampaignServiceCoreAPI VesselDrillAndCampaignServiceCoreAPI => GetClient<IVesselDrillAndCampaignServiceCoreAPI>();

        /// <inheritdoc/>
        public IVesselEUMRVService VesselEUMRVService => GetClient<IVesselEUMRVService>();

        /// <inheritdoc/>
        public IVesselENVMANServiceCoreAPI VesselEnvManService => GetClient<IVesselENVMANServiceCoreAPI>();

        /// <inheritdoc/>
        public IVesselGeolocationService VesselGeolocationService => GetClient<IVesselGeolocationService>();

        /// <inheritdoc/>
        public IVesselHDMServiceCoreAPI VesselHDMService => GetClient<IVesselHDMServiceCoreAPI>();

        /// <inheritdoc/>
        public IVesselHazoccService VesselHazoccService => GetClient<IVesselHazoccService>();

        /// <inheritdoc/>
        public IVesselJSAService VesselJSAService => GetClient<IVesselJSAService>();

        /// <inheritdoc/>
        public IVesselMOCServiceCoreAPI VesselMOCServiceCoreAPI => GetClient<IVesselMOCServiceCoreAPI>();

        /// <inheritdoc/>
        public IVesselOnboardCrewService VesselOnboardCrewService => GetClient<IVesselOnboardCrewService>();

        /// <inheritdoc/>
        public IVesselPMSService VesselPMSService => GetClient<IVesselPMSService>();

        /// <inheritdoc/>
        public IVesselReporting VesselReporting => GetClient<IVesselReporting>();

        /// <inheritdoc/>
        public IVesselSEEMPService VesselSEEMPService => GetClient<IVesselSEEMPService>();

        /// <inheritdoc/>
        public IVesselServiceAPI VesselServiceAPI => GetClient<IVesselServiceAPI>();

        /// <inheritdoc/>
        public IVesselServiceCoreAPI VesselServiceCoreAPI => GetClient<IVesselServiceCoreAPI>();

        /// <inheritdoc/>
        public IVesselServiceOMNI VesselServiceOMNI => GetClient<IVesselServiceOMNI>();

        /// <inheritdoc/>
        public IVesselWeeklyMinuteService VesselWeeklyMinuteService => GetClient<IVesselWeeklyMinuteService>();

        /// <inheritdoc/>
        public IVoyageCoreAPI VoyageCoreAPI => GetClient<IVoyageCoreAPI>();
    }
}
