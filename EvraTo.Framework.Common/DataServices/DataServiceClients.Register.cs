/*
 * Fills the container with one factory per web-API client interface, each mapping the interface to
 * a constructor that takes the shared log and an access token. Register<T>, in the other part of
 * this class, skips an interface that is already registered, so a registration made before
 * Register runs wins. It resolves the log from the container and reads the token anew on every
 * resolve. DataService then resolves clients by type and caches them until the token changes.
 */
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using Unity;

namespace EvraTo.Framework.Common.DataServices
{
    public static partial class DataServiceClients
    {
        /// <summary>
        /// Registers a factory for each client; <see cref="DataService"/> creates them with the current token.
        /// </summary>
        private static void RegisterClients(IUnityContainer container)
        {
            // Every line below has the same shape: the type argument is the key the container
            // resolves by, and the lambda runs only when that key is resolved, not here.
            Register<IAccountLedgerOMNI>(container, (logger, token) => new AccountLedgerOMNI(logger, token));
            // Registering this interface before Register runs makes Register<T> skip this line, so
            // that registration replaces the client built here.
            Register<IAccountServiceAPI>(container, (logger, token) => new AccountServiceAPI(logger, token));
            Register<IAccountServiceOMNI>(container, (logger, token) => new AccountServiceOMNI(logger, token));
            Register<IAccountingChartAPI>(container, (logger, token) => new AccountingChartAPI(logger, token));
            Register<IAccountsServiceCoreAPI>(container, (logger, token) => new AccountsServiceCoreAPI(logger, token));
            // Classes ending in Service and classes ending in API are registered and created the
            // same way; the suffix changes neither step.
            Register<IAnalysisService>(container, (logger, token) => new AnalysisService(logger, token));
            Register<IClassSocietyIntegration>(container, (logger, token) => new ClassSocietyIntegration(logger, token));
            Register<ICompanyAPI>(container, (logger, token) => new CompanyAPI(logger, token));
            Register<IComplianceAPI>(container, (logger, token) => new ComplianceAPI(logger, token));
            // A client keeps the token it was built with. Only a new resolve picks up a changed
            // token, and DataService makes one after clearing its cache.
            Register<ICrewAPI>(container, (logger, token) => new CrewAPI(logger, token));
            Register<ICrewAttendanceAPI>(container, (logger, token) => new CrewAttendanceAPI(logger, token));
            Register<ICrewComplianceAPI>(container, (logger, token) => new CrewComplianceAPI(logger, token));
            Register<ICrewExpensesService>(container, (logger, token) => new CrewExpensesService(logger, token));
            Register<ICrewFly2cService>(container, (logger, token) => new CrewFly2cService(logger, token));
            Register<ICrewHOBService>(container, (logger, token) => new CrewHOBService(logger, token));
            Register<ICrewNotificationService>(container, (logger, token) => new CrewNotificationService(logger, token));
            // The logger argument is one shared LogMonitoring instance, because Register gives it
            // a container-controlled lifetime unless it was already registered with another.
            Register<ICrewOnboardAPI>(container, (logger, token) => new CrewOnboardAPI(logger, token));
            Register<ICrewPayrollAPI>(container, (logger, token) => new CrewPayrollAPI(logger, token));
            Register<ICrewPlanningAPI>(container, (logger, token) => new CrewPlanningAPI(logger, token));
            Register<ICrewTravelAPI>(container, (logger, token) => new CrewTravelAPI(logger, token));
            // IDataService exposes this client as CrewingDataserviceAPI, so a search by that
            // property name will not reach this line.
            Register<ICrewingServiceCoreAPI>(container, (logger, token) => new CrewingServiceCoreAPI(logger, token));
            Register<ICrewingWestDataserviceAPI>(container, (logger, token) => new CrewingWestDataserviceAPI(logger, token));
            // ISSDocumentManagerAPI backs the DocumentManagerAPI property, while
            // IDocumentManagerCoreAPI on the next line backs DocumentManagerCoreAPI. They are
            // separate registrations and separate clients.
            Register<ISSDocumentManagerAPI>(container, (logger, token) => new SSDocumentManagerAPI(logger, token));
            Register<IDocumentManagerCoreAPI>(container, (logger, token) => new DocumentManagerCoreAPI(logger, token));
            Register<IDocumentProcessingClient>(container, (logger, token) => new DocumentProcessingClient(logger, token));
            Register<IDocumentService>(container, (logger, token) => new DocumentService(logger, token));
            Register<IDrydockServiceAPI>(container, (logger, token) => new DrydockServiceAPI(logger, token));
            Register<IEformVesselServiceCoreAPI>(container, (logger, token) => new EformVesselServiceCoreAPI(logger, token));
            // When no ISecurityService is registered, CurrentToken passes null here and for every
            // other client, so each is built without a token.
            Register<IFENNODEXSecurityAPI>(container, (logger, token) => new FENNODEXSecurityAPI(logger, token));
            Register<IFinanceDashboardService>(container, (logger, token) => new FinanceDashboardService(logger, token));
            Register<IFleetAPI>(container, (logger, token) => new FleetAPI(logger, token));
            Register<IGlobalSettingAPI>(container, (logger, token) => new GlobalSettingAPI(logger, token));
            // No lifetime manager is passed for these factories, so Unity's transient default
            // applies: every Resolve runs the lambda again and returns a fresh client, and any
            // caching happens in DataService.
            Register<IGrossPayrollServiceCoreAPI>(container, (logger, token) => new GrossPayrollServiceCoreAPI(logger, token));
            Register<IHSEQManagerDashboardService>(container, (logger, token) => new HSEQManagerDashboardService(logger, token));
            Register<IInspectionManagerAPI>(container, (logger, token) => new InspectionManagerAPI(logger, token));
            Register<IInsuranceAPI>(container, (logger, token) => new InsuranceAPI(logger, token));
            Register<IInvoiceAPI>(container, (logger, token) => new InvoiceAPI(logger, token));
            Register<IItemsAPI>(container, (logger, token) => new ItemsAPI(logger, token));
            Register<IJSReportManagementAPI>(container, (logger, token) => new JSReportManagementAPI(logger, token));
            Register<IMaintainerService>(container, (logger, token) => new MaintainerService(logger, token));
            Register<IMocAPI>(container, (logger, token) => new MocAPI(logger, token));
            // Removing a line leaves its interface unregistered, so a later Resolve of it fails
            // unless the application registered that interface itself.
            Register<INationalityAPI>(container, (logger, token) => new NationalityAPI(logger, token));
            Register<IOfficeInspectionService>(container, (logger, token) => new OfficeInspectionService(logger, token));
            Register<IOfficeMOCServiceCoreAPI>(container, (logger, token) => new OfficeMOCServiceCoreAPI(logger, token));
            Register<IPMSComponentAPI>(container, (logger, token) => new PMSComponentAPI(logger, token));
            Register<IPMSLibraryService>(container, (logger, token) => new PMSLibraryService(logger, token));
            // Both lambda arguments are obtained at resolve time, so a failing constructor or
            // token lookup shows up as a failure of that Resolve call, not of Register.
            Register<IPortCallService>(container, (logger, token) => new PortCallService(logger, token));
            Register<IPortPlanningService>(container, (logger, token) => new PortPlanningService(logger, token));
            Register<IProcurementServiceAPI>(container, (logger, token) => new ProcurementServiceAPI(logger, token));
            Register<IPurchaseOrderAPI>(container, (logger, token) => new PurchaseOrderAPI(logger, token));
            // Exposed on IDataService as PurchasingDataserviceAPI rather than under the
            // interface's own name.
            Register<IPurchasingServiceCoreAPI>(container, (logger, token) => new PurchasingServiceCoreAPI(logger, token));
            Register<IReplicationCoreAPI>(container, (logger, token) => new ReplicationCoreAPI(logger, token));
            Register<IReportMaintainerService>(container, (logger, token) => new ReportMaintainerService(logger, token));
            Register<IRoutingForVesselService>(container, (logger, token) => new RoutingForVesselService(logger, token));
            Register<ISSCatalogueAPI>(container, (logger, token) => new SSCatalogueAPI(logger, token));
            Register<ISSCertificateManagerAPI>(container, (logger, token) => new SSCertificateManagerAPI(logger, token));
            Register<ISSCrewingAPI>(container, (logger, token) => new SSCrewingAPI(logger, token));
            Register<ISSDefectManagerAPI>(container, (logger, token) => new SSDefectManagerAPI(logger, token));
            Register<ISSDrillCampaignMaintainerAPI>(container, (logger, token) => new SSDrillCampaignMaintainerAPI(logger, token));
            Register<ISSEntityPurchasingAPI>(container, (logger, token) => new SSEntityPurchasingAPI(logger, token));
            Register<ISSFinanceAPI>(container, (logger, token) => new SSFinanceAPI(logger, token));
            Register<ISSHotelDefectManagerAPI>(container, (logger, token) => new SSHotelDefectManagerAPI(logger, token));
            Register<ISSInsuranceClaimAPI>(container, (logger, token) => new SSInsuranceClaimAPI(logger, token));
            // Adding a client needs an IDataService property, an implementing class with a
            // (LogMonitoring, AccessToken) constructor and a line here. Position in this list has
            // no effect, except that for a repeated interface the first line wins.
            Register<ISSMarineAPI>(container, (logger, token) => new SSMarineAPI(logger, token));
            Register<ISSMarineDaughterCraftAPI>(container, (logger, token) => new SSMarineDaughterCraftAPI(logger, token));
            Register<ISSMarineDocumentAPI>(container, (logger, token) => new SSMarineDocumentAPI(logger, token));
            Register<ISSMarineMaintainerAPI>(container, (logger, token) => new SSMarineMaintainerAPI(logger, token));
            Register<ISSMarinePMSInventoryAPI>(container, (logger, token) => new SSMarinePMSInventoryAPI(logger, token));
            Register<ISSMarinePMSJobAPI>(container, (logger, token) => new SSMarinePMSJobAPI(logger, token));
            Register<ISSMarinePMSOrdersAPI>(container, (logger, token) => new SSMarinePMSOrdersAPI(logger, token));
            Register<ISSMarineVesselPerformanceAPI>(container, (logger, token) => new SSMarineVesselPerformanceAPI(logger, token));
            Register<ISSMarineVoyageReportingAPI>(container, (logger, token) => new SSMarineVoyageReportingAPI(logger, token));
            Register<ISSMarineWorkAndRestAPI>(container, (logger, token) => new SSMarineWorkAndRestAPI(logger, token));
            Register<ISSMarineWorkBasketAPI>(container, (logger, token) => new SSMarineWorkBasketAPI(logger, token));
            Register<ISSMarketplaceAPI>(container, (logger, token) => new SSMarketplaceAPI(logger, token));
            Register<ISSSentinelAPI>(container, (logger, token) => new SSSentinelAPI(logger, token));
            Register<ISSSharedAPI>(container, (logger, token) => new SSSharedAPI(logger, token));
            Register<ISSShipsureBI>(container, (logger, token) => new SSShipsureBI(logger, token));
            Register<ISSVesselInspectionManagerAPI>(container, (logger, token) => new SSVesselInspectionManagerAPI(logger, token));
            Register<ISSVesselPurchasingAPI>(container, (logger, token) => new SSVesselPurchasingAPI(logger, token));
            Register<ISSWorkPlanningAPI>(container, (logger, token) => new SSWorkPlanningAPI(logger, token));
            Register<ISalesOrderServiceCoreAPI>(container, (logger, token) => new SalesOrderServiceCoreAPI(logger, token));
            Register<IShipsureMaintainerService>(container, (logger, token) => new ShipsureMaintainerService(logger, token));
            // IDataService exposes this client under the property SolmeLixDocumentServiceAPI, a
            // name that matches neither the interface nor the class.
            Register<IVGroupDocumentServiceAPI>(container, (logger, token) => new VGroupDocumentServiceAPI(logger, token));
            Register<ISuperintendentDashboardService>(container, (logger, token) => new SuperintendentDashboardService(logger, token));
            Register<ITechnicalManagerDashboardService>(container, (logger, token) => new TechnicalManagerDashboardService(logger, token));
            Register<IVChatServiceAPI>(container, (logger, token) => new VChatServiceAPI(logger, token));
            Register<IVCompanyAPI>(container, (logger, token) => new VCompanyAPI(logger, token));
            Register<IVDocumentAPI>(container, (logger, token) => new VDocumentAPI(logger, token));
            Register<IVHelpAPI>(container, (logger, token) => new VHelpAPI(logger, token));
            Register<IVLinkServiceAPI>(container, (logger, token) => new VLinkServiceAPI(logger, token));
            // IVSSSecurityAPI and IVSecurityAPI on the next line are different interfaces, each
            // with its own factory and client.
            Register<IVSSSecurityAPI>(container, (logger, token) => new VSSSecurityAPI(logger, token));
            Register<IVSecurityAPI>(container, (logger, token) => new VSecurityAPI(logger, token));
            Register<IVUtilitiesAPI>(container, (logger, token) => new VUtilitiesAPI(logger, token));
            Register<IVVoyageAPI>(container, (logger, token) => new VVoyageAPI(logger, token));
            // IVesselAPI is registered apart from IVesselServiceAPI and IVesselServiceCoreAPI
            // further down, even though IDataService describes the latter two with the same
            // VesselAPI wording.
            Register<IVesselAPI>(container, (logger, token) => new VesselAPI(logger, token));
            Register<IVesselDrillAndCampaignServiceCoreAPI>(container, (logger, token) => new VesselDrillAndCampaignServiceCoreAPI(logger, token));
            Register<IVesselEUMRVService>(container, (logger, token) => new VesselEUMRVService(logger, token));
            // Exposed on IDataService as VesselEnvManService; the HDM interface two lines below is
            // exposed as VesselHDMService.
            Register<IVesselENVMANServiceCoreAPI>(container, (logger, token) => new VesselENVMANServiceCoreAPI(logger, token));
            Register<IVesselGeolocationService>(container, (logger, token) => new VesselGeolocationService(logger, token));
            Register<IVesselHDMServiceCoreAPI>(container, (logger, token) => new VesselHDMServiceCoreAPI(logger, token));
            Register<IVesselHazoccService>(container, (logger, token) => new VesselHazoccService(logger, token));
            Register<IVesselJSAService>(container, (logger, token) => new VesselJSAService(logger, token));
            Register<IVesselMOCServiceCoreAPI>(container, (logger, token) => new VesselMOCServiceCoreAPI(logger, token));
            Register<IVesselOnboardCrewService>(container, (logger, token) => new VesselOnboardCrewService(logger, token));
            Register<IVesselPMSService>(container, (logger, token) => new VesselPMSService(logger, token));
            Register<IVesselReporting>(container, (logger, token) => new VesselReporting(logger, token));
            Register<IVesselSEEMPService>(container, (logger, token) => new VesselSEEMPService(logger, token));
            Register<IVesselServiceAPI>(container, (logger, token) => new VesselServiceAPI(logger, token));
            Register<IVesselServiceCoreAPI>(container, (logger, token) => new VesselServiceCoreAPI(logger, token));
            Register<IVesselServiceOMNI>(container, (logger, token) => new VesselServiceOMNI(logger, token));
            Register<IVesselWeeklyMinuteService>(container, (logger, token) => new VesselWeeklyMinuteService(logger, token));
            // Last registration. Register returns after RegisterClients, and no client is created
            // until a caller resolves one.
            Register<IVoyageCoreAPI>(container, (logger, token) => new VoyageCoreAPI(logger, token));
        }
    }
}
