using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.DataServices.WebApiServices;

namespace EvraTo.Framework.Common.DataServices
{
    public partial interface IDataService
    {
        /// <summary>
        /// Gets the client of the AccountLedgerOMNI web API.
        /// </summary>
        IAccountLedgerOMNI AccountLedgerOMNI { get; }

        /// <summary>
        /// Gets the client of the AccountAPI web API.
        /// </summary>
        IAccountServiceAPI AccountServiceAPI { get; }

        /// <summary>
        /// Gets the client of the AccountServiceOMNI web API.
        /// </summary>
        IAccountServiceOMNI AccountServiceOMNI { get; }

        /// <summary>
        /// Gets the client of the AccountingChartAPI web API.
        /// </summary>
        IAccountingChartAPI AccountingChartAPI { get; }

        /// <summary>
        /// Gets the client of the AccountsAPI web API.
        /// </summary>
        IAccountsServiceCoreAPI AccountsServiceCoreAPI { get; }

        /// <summary>
        /// Gets the client of the AnalysisAPI web API.
        /// </summary>
        IAnalysisService AnalysisService { get; }

        /// <summary>
        /// Gets the client of the ClassSocietyIntegration web API.
        /// </summary>
        IClassSocietyIntegration ClassSocietyIntegration { get; }

        /// <summary>
        /// Gets the client of the CompanyAPI web API.
        /// </summary>
        ICompanyAPI CompanyAPI { get; }

        /// <summary>
        /// Gets the client of the ComplianceAPI web API.
        /// </summary>
        IComplianceAPI ComplianceAPI { get; }

        /// <summary>
        /// Gets the client of the CrewAPI web API.
        /// </summary>
        ICrewAPI CrewAPI { get; }

        /// <summary>
        /// Gets the client of the CrewAttendanceAPI web API.
        /// </summary>
        ICrewAttendanceAPI CrewAttendanceAPI { get; }

        /// <summary>
        /// Gets the client of the CrewComplianceAPI web API.
        /// </summary>
        ICrewComplianceAPI CrewComplianceAPI { get; }

        /// <summary>
        /// Gets the client of the CrewExpensesAPI web API.
        /// </summary>
        ICrewExpensesService CrewExpensesService { get; }

        /// <summary>
        /// Gets the client of the CrewFly2cAPI web API.
        /// </summary>
        ICrewFly2cService CrewFly2cService { get; }

        /// <summary>
        /// Gets the client of the CrewHOBAPI web API.
        /// </summary>
        ICrewHOBService CrewHOBService { get; }

        /// <summary>
        /// Gets the client of the CrewNotificationAPI web API.
        /// </summary>
        ICrewNotificationService CrewNotificationService { get; }

        /// <summary>
        /// Gets the client of the CrewOnboardAPI web API.
        /// </summary>
        ICrewOnboardAPI CrewOnboardAPI { get; }

        /// <summary>
        /// Gets the client of the CrewPayrollAPI web API.
        /// </summary>
        ICrewPayrollAPI CrewPayrollAPI { get; }

        /// <summary>
        /// Gets the client of the CrewPlanningAPI web API.
        /// </summary>
        ICrewPlanningAPI CrewPlanningAPI { get; }

        /// <summary>
        /// Gets the client of the CrewTravelAPI web API.
        /// </summary>
        ICrewTravelAPI CrewTravelAPI { get; }

        /// <summary>
        /// Gets the client of the CrewingAPI web API.
        /// </summary>
        ICrewingServiceCoreAPI CrewingDataserviceAPI { get; }

        /// <summary>
        /// Gets the client of the CrewingWestAPI web API.
        /// </summary>
        ICrewingWestDataserviceAPI CrewingWestDataserviceAPI { get; }

        /// <summary>
        /// Gets the client of the SSDocumentManagerAPI web API.
        /// </summary>
        ISSDocumentManagerAPI DocumentManagerAPI { get; }

        /// <summary>
        /// Gets the client of the DocumentManagerAPI web API.
        /// </summary>
        IDocumentManagerCoreAPI DocumentManagerCoreAPI { get; }

        /// <summary>
        /// Gets the client of the DocumentProcessingClient web API.
        /// </summary>
        IDocumentProcessingClient DocumentProcessingClient { get; }

        /// <summary>
        /// Gets the client of the DocumentAPI web API.
        /// </summary>
        IDocumentService DocumentService { get; }

        /// <summary>
        /// Gets the client of the DrydockAPI web API.
        /// </summary>
        IDrydockServiceAPI DrydockServiceAPI { get; }

        /// <summary>
        /// Gets the client of the EformVesselAPI web API.
        /// </summary>
        IEformVesselServiceCoreAPI EformVesselServiceCoreAPI { get; }

        /// <summary>
        /// Gets the client of the FENNODEXSecurityAPI web API.
        /// </summary>
        IFENNODEXSecurityAPI FENNODEXSecurityAPI { get; }

        /// <summary>
        /// Gets the client of the FinanceDashboardAPI web API.
        /// </summary>
        IFinanceDashboardService FinanceDashboardService { get; }

        /// <summary>
        /// Gets the client of the FleetAPI web API.
        /// </summary>
        IFleetAPI FleetAPI { get; }

        /// <summary>
        /// Gets the client of the GlobalSettingAPI web API.
        /// </summary>
        IGlobalSettingAPI GlobalSettingAPI { get; }

        /// <summary>
        /// Gets the client of the GrossPayrollAPI web API.
        /// </summary>
        IGrossPayrollServiceCoreAPI GrossPayrollServiceCoreAPI { get; }

        /// <summary>
        /// Gets the client of the HSEQManagerDashboardAPI web API.
        /// </summary>
        IHSEQManagerDashboardService HSEQManagerDashboardService { get; }

        /// <summary>
        /// Gets the client of the InspectionManagerAPI web API.
        /// </summary>
        IInspectionManagerAPI InspectionManagerAPI { get; }

        /// <summary>
        /// Gets the client of the InsuranceAPI web API.
        /// </summary>
        IInsuranceAPI InsuranceAPI { get; }

        /// <summary>
        /// Gets the client of the InvoiceAPI web API.
        /// </summary>
        IInvoiceAPI InvoiceAPI { get; }

        /// <summary>
        /// Gets the client of the ItemsAPI web API.
        /// </summary>
        IItemsAPI ItemsAPI { get; }

        /// <summary>
        /// Gets the client of the JSReportManagementAPI web API.
        /// </summary>
        IJSReportManagementAPI JSReportManagementAPI { get; }

        /// <summary>
        /// Gets the client of the MaintainerAPI web API.
        /// </summary>
        IMaintainerService MaintainerService { get; }

        /// <summary>
        /// Gets the client of the MocAPI web API.
        /// </summary>
        IMocAPI MocAPI { get; }

        /// <summary>
        /// Gets the client of the NationalityAPI web API.
        /// </summary>
        INationalityAPI NationalityAPI { get; }

        /// <summary>
        /// Gets the client of the OfficeInspectionAPI web API.
        /// </summary>
        IOfficeInspectionService OfficeInspectionService { get; }

        /// <summary>
        /// Gets the client of the OfficeMOCAPI web API.
        /// </summary>
        IOfficeMOCServiceCoreAPI OfficeMOCServiceCoreAPI { get; }

        /// <summary>
        /// Gets the client of the PMSComponentAPI web API.
        /// </summary>
        IPMSComponentAPI PMSComponentAPI { get; }

        /// <summary>
        /// Gets the client of the PMSLibraryAPI web API.
        /// </summary>
        IPMSLibraryService PMSLibraryService { get; }

        /// <summary>
        /// Gets the client of the PortCallAPI web API.
        /// </summary>
        IPortCallService PortCallService { get; }

        /// <summary>
        /// Gets the client of the PortPlanningAPI web API.
        /// </summary>
        IPortPlanningService PortPlanningService { get; }

        /// <summary>
        /// Gets the client of the ProcurementAPI web API.
        /// </summary>
        IProcurementServiceAPI ProcurementServiceAPI { get; }

        /// <summary>
        /// Gets the client of the PurchaseOrderAPI web API.
        /// </summary>
        IPurchaseOrderAPI PurchaseOrderAPI { get; }

        /// <summary>
        /// Gets the client of the PurchasingAPI web API.
        /// </summary>
        IPurchasingServiceCoreAPI PurchasingDataserviceAPI { get; }

        /// <summary>
        /// Gets the client of the ReplicationAPI web API.
        /// </summary>
        IReplicationCoreAPI ReplicationCoreAPI { get; }

        /// <summary>
        /// Gets the client of the ReportMaintainerAPI web API.
        /// </summary>
        IReportMaintainerService ReportMaintainerService { get; }

        /// <summary>
        /// Gets the client of the RoutingForVesselAPI web API.
        /// </summary>
        IRoutingForVesselService RoutingForVesselService { get; }

        /// <summary>
        /// Gets the client of the SSCatalogueAPI web API.
        /// </summary>
        ISSCatalogueAPI SSCatalogueAPI { get; }

        /// <summary>
        /// Gets the client of the SSCertificateManagerAPI web API.
        /// </summary>
        ISSCertificateManagerAPI SSCertificateManagerAPI { get; }

        /// <summary>
        /// Gets the client of the SSCrewingAPI web API.
        /// </summary>
        ISSCrewingAPI SSCrewingAPI { get; }

        /// <summary>
        /// Gets the client of the SSDefectManagerAPI web API.
        /// </summary>
        ISSDefectManagerAPI SSDefectManagerAPI { get; }

        /// <summary>
        /// Gets the client of the SSDrillCampaignMaintainerAPI web API.
        /// </summary>
        ISSDrillCampaignMaintainerAPI SSDrillCampaignMaintainerAPI { get; }

        /// <summary>
        /// Gets the client of the SSEntityPurchasingAPI web API.
        /// </summary>
        ISSEntityPurchasingAPI SSEntityPurchasingAPI { get; }

        /// <summary>
        /// Gets the client of the SSFinanceAPI web API.
        /// </summary>
        ISSFinanceAPI SSFinanceAPI { get; }

        /// <summary>
        /// Gets the client of the SSHotelDefectManagerAPI web API.
        /// </summary>
        ISSHotelDefectManagerAPI SSHotelDefectManagerAPI { get; }

        /// <summary>
        /// Gets the client of the SSInsuranceClaimAPI web API.
        /// </summary>
        ISSInsuranceClaimAPI SSInsuranceClaimAPI { get; }

        /// <summary>
        /// Gets the client of the SSMarineAPI web API.
        /// </summary>
        ISSMarineAPI SSMarineAPI { get; }

        /// <summary>
        /// Gets the client of the SSMarineDaughterCraftAPI web API.
        /// </summary>
        ISSMarineDaughterCraftAPI SSMarineDaughterCraftAPI { get; }

        /// <summary>
        /// Gets the client of the SSMarineDocumentAPI web API.
        /// </summary>
        ISSMarineDocumentAPI SSMarineDocumentAPI { get; }

        /// <summary>
        /// Gets the client of the SSMarineMaintainerAPI web API.
        /// </summary>
        ISSMarineMaintainerAPI SSMarineMaintainerAPI { get; }

        /// <summary>
        /// Gets the client of the SSMarinePMSInventoryAPI web API.
        /// </summary>
        ISSMarinePMSInventoryAPI SSMarinePMSInventoryAPI { get; }

        /// <summary>
        /// Gets the client of the SSMarinePMSJobAPI web API.
        /// </summary>
        ISSMarinePMSJobAPI SSMarinePMSJobAPI { get; }

        /// <summary>
        /// Gets the client of the SSMarinePMSOrdersAPI web API.
        /// </summary>
        ISSMarinePMSOrdersAPI SSMarinePMSOrdersAPI { get; }

        /// <summary>
        /// Gets the client of the SSMarineVesselPerformanceAPI web API.
        /// </summary>
        ISSMarineVesselPerformanceAPI SSMarineVesselPerformanceAPI { get; }

        /// <summary>
        /// Gets the client of the SSMarineVoyageReportingAPI web API.
        /// </summary>
        ISSMarineVoyageReportingAPI SSMarineVoyageReportingAPI { get; }

        /// <summary>
        /// Gets the client of the SSMarineWorkAndRestAPI web API.
        /// </summary>
        ISSMarineWorkAndRestAPI SSMarineWorkAndRestAPI { get; }

        /// <summary>
        /// Gets the client of the SSMarineWorkBasketAPI web API.
        /// </summary>
        ISSMarineWorkBasketAPI SSMarineWorkBasketAPI { get; }

        /// <summary>
        /// Gets the client of the SSMarketplaceAPI web API.
        /// </summary>
        ISSMarketplaceAPI SSMarketplaceAPI { get; }

        /// <summary>
        /// Gets the client of the SSSentinelAPI web API.
        /// </summary>
        ISSSentinelAPI SSSentinelAPI { get; }

        /// <summary>
        /// Gets the client of the SSSharedAPI web API.
        /// </summary>
        ISSSharedAPI SSSharedAPI { get; }

        /// <summary>
        /// Gets the client of the SSShipsureBI web API.
        /// </summary>
        ISSShipsureBI SSShipsureBI { get; }

        /// <summary>
        /// Gets the client of the SSVesselInspectionManagerAPI web API.
        /// </summary>
        ISSVesselInspectionManagerAPI SSVesselInspectionManagerAPI { get; }

        /// <summary>
        /// Gets the client of the SSVesselPurchasingAPI web API.
        /// </summary>
        ISSVesselPurchasingAPI SSVesselPurchasingAPI { get; }

        /// <summary>
        /// Gets the client of the SSWorkPlanningAPI web API.
        /// </summary>
        ISSWorkPlanningAPI SSWorkPlanningAPI { get; }

        /// <summary>
        /// Gets the client of the SalesOrderAPI web API.
        /// </summary>
        ISalesOrderServiceCoreAPI SalesOrderServiceCoreAPI { get; }

        /// <summary>
        /// Gets the client of the ShipsureMaintainerAPI web API.
        /// </summary>
        IShipsureMaintainerService ShipsureMaintainerService { get; }

        /// <summary>
        /// Gets the client of the VGroupDocumentAPI web API.
        /// </summary>
        IVGroupDocumentServiceAPI SolmeLixDocumentServiceAPI { get; }

        /// <summary>
        /// Gets the client of the SuperintendentDashboardAPI web API.
        /// </summary>
        ISuperintendentDashboardService SuperintendentDashboardService { get; }

        /// <summary>
        /// Gets the client of the TechnicalManagerDashboardAPI web API.
        /// </summary>
        ITechnicalManagerDashboardService TechnicalManagerDashboardService { get; }

        /// <summary>
        /// Gets the client of the VChatAPI web API.
        /// </summary>
        IVChatServiceAPI VChatServiceAPI { get; }

        /// <summary>
        /// Gets the client of the VCompanyAPI web API.
        /// </summary>
        IVCompanyAPI VCompanyAPI { get; }

        /// <summary>
        /// Gets the client of the VDocumentAPI web API.
        /// </summary>
        IVDocumentAPI VDocumentAPI { get; }

        /// <summary>
        /// Gets the client of the VHelpAPI web API.
        /// </summary>
        IVHelpAPI VHelpAPI { get; }

        /// <summary>
        /// Gets the client of the VLinkAPI web API.
        /// </summary>
        IVLinkServiceAPI VLinkServiceAPI { get; }

        /// <summary>
        /// Gets the client of the VSSSecurityAPI web API.
        /// </summary>
        IVSSSecurityAPI VSSSecurityAPI { get; }

        /// <summary>
        /// Gets the client of the VSecurityAPI web API.
        /// </summary>
        IVSecurityAPI VSecurityAPI { get; }

        /// <summary>
        /// Gets the client of the VUtilitiesAPI web API.
        /// </summary>
        IVUtilitiesAPI VUtilitiesAPI { get; }

        /// <summary>
        /// Gets the client of the VVoyageAPI web API.
        /// </summary>
        IVVoyageAPI VVoyageAPI { get; }

        /// <summary>
        /// Gets the client of the VesselAPI web API.
        /// </summary>
        IVesselAPI VesselAPI { get; }

        /// <summary>
        /// Gets the client of the VesselDrillAndCampaignAPI web API.
        /// </summary>
        IVesselDrillAndCampaignServiceCoreAPI VesselDrillAndCampaignServiceCoreAPI { get; }

        /// <summary>
        /// Gets the client of the VesselEUMRVAPI web API.
        /// </summary>
        IVesselEUMRVService VesselEUMRVService { get; }

        /// <summary>
        /// Gets the client of the VesselENVMANAPI web API.
        /// </summary>
        IVesselENVMANServiceCoreAPI VesselEnvManService { get; }

        /// <summary>
        /// Gets the client of the VesselGeolocationAPI web API.
        /// </summary>
        IVesselGeolocationService VesselGeolocationService { get; }

        /// <summary>
        /// Gets the client of the VesselHDMAPI web API.
        /// </summary>
        IVesselHDMServiceCoreAPI VesselHDMService { get; }

        /// <summary>
        /// Gets the client of the VesselHazoccAPI web API.
        /// </summary>
        IVesselHazoccService VesselHazoccService { get; }

        /// <summary>
        /// Gets the client of the VesselJSAAPI web API.
        /// </summary>
        IVesselJSAService VesselJSAService { get; }

        /// <summary>
        /// Gets the client of the VesselMOCAPI web API.
        /// </summary>
        IVesselMOCServiceCoreAPI VesselMOCServiceCoreAPI { get; }

        /// <summary>
        /// Gets the client of the VesselOnboardCrewAPI web API.
        /// </summary>
        IVesselOnboardCrewService VesselOnboardCrewService { get; }

        /// <summary>
        /// Gets the client of the VesselPMSAPI web API.
        /// </summary>
        IVesselPMSService VesselPMSService { get; }

        /// <summary>
        /// Gets the client of the VesselReporting web API.
        /// </summary>
        IVesselReporting VesselReporting { get; }

        /// <summary>
        /// Gets the client of the VesselSEEMPAPI web API.
        /// </summary>
        IVesselSEEMPService VesselSEEMPService { get; }

        /// <summary>
        /// Gets the client of the VesselAPI web API.
        /// </summary>
        IVesselServiceAPI VesselServiceAPI { get; }

        /// <summary>
        /// Gets the client of the VesselAPI web API.
        /// </summary>
        IVesselServiceCoreAPI VesselServiceCoreAPI { get; }

        /// <summary>
        /// Gets the client of the VesselServiceOMNI web API.
        /// </summary>
        IVesselServiceOMNI VesselServiceOMNI { get; }

        /// <summary>
        /// Gets the client of the VesselWeeklyMinuteAPI web API.
        /// </summary>
        IVesselWeeklyMinuteService VesselWeeklyMinuteService { get; }

        /// <summary>
        /// Gets the client of the VoyageAPI web API.
        /// </summary>
        IVoyageCoreAPI VoyageCoreAPI { get; }
    }
}
