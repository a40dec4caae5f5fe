namespace EvraTo.Framework.Common.ModuleNavigation.Vessel
{
    /// <summary>
    /// Opens the views of the Vessel area.
    /// </summary>
    public interface IVesselNavigation
    {
        /// <summary>
        /// Opens the view EformAddEditHtmlView stands for.
        /// </summary>
        void EformAddEditHtmlView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, object eformTemplate, object eformHistory, System.Delegate callback, bool isInViewMode, string userName, System.Delegate callback2);

        /// <summary>
        /// Opens the view NaviagteVesselAttachments stands for.
        /// </summary>
        void NaviagteVesselAttachments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.IEnumerable<string> filesToUpload, string parentId, int maxFileUploadCount, int fileUploadedCount, EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory documentCategory, string vesselId);

        /// <summary>
        /// Opens the view NavigatToAddEditCrewView stands for.
        /// </summary>
        void NavigatToAddEditCrewView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, object crewDetails, bool isEditMode);

        /// <summary>
        /// Opens the view NavigateAddEditCrewUnionDialog stands for.
        /// </summary>
        void NavigateAddEditCrewUnionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, object crewDetails, object parentId);

        /// <summary>
        /// Opens the view NavigateAddEditEquipmentDialog stands for.
        /// </summary>
        void NavigateAddEditEquipmentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object equipmentDetails = null);

        /// <summary>
        /// Opens the view NavigateAddEditPropellerPitch stands for.
        /// </summary>
        void NavigateAddEditPropellerPitch(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object vesselId, string parentId);

        /// <summary>
        /// Opens the view NavigateImageViewer stands for.
        /// </summary>
        void NavigateImageViewer(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object imgAttachments);

        /// <summary>
        /// Opens the view NavigateAddEditEform stands for.
        /// </summary>
        void NavigateAddEditEform(string vesselId, string vesselName, object eformTemplate, object eformHistory, System.Delegate callback, bool isInViewMode, string userName);

        /// <summary>
        /// Opens the view NavigateAddEditOdsEquipmentView stands for.
        /// </summary>
        void NavigateAddEditOdsEquipmentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateCOBConfigurationDialog stands for.
        /// </summary>
        void NavigateCOBConfigurationDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object vesId);

        /// <summary>
        /// Opens the view NavigateSelectRollingPOOrder stands for.
        /// </summary>
        void NavigateSelectRollingPOOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditNonTradingPeriod stands for.
        /// </summary>
        void NavigateToAddEditNonTradingPeriod(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToBunkerFuelOilTypesDialog stands for.
        /// </summary>
        void NavigateToBunkerFuelOilTypesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToCapacitiesAndDimensionsView stands for.
        /// </summary>
        void NavigateToCapacitiesAndDimensionsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, object cargoCapacityAndDimensions);

        /// <summary>
        /// Opens the view NavigateToCarDeckLoadAndDeckAreaDialogView stands for.
        /// </summary>
        void NavigateToCarDeckLoadAndDeckAreaDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, object cargoCapacityAndDimensions);

        /// <summary>
        /// Opens the view NavigateToChangeResponsibilityDialog stands for.
        /// </summary>
        void NavigateToChangeResponsibilityDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter);

        /// <summary>
        /// Opens the view NavigateToContainerHoldsView stands for.
        /// </summary>
        void NavigateToContainerHoldsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, object cargoCapacityAndDimensions);

        /// <summary>
        /// Opens the view NavigateToCopyCurrentOwnerDetailView stands for.
        /// </summary>
        void NavigateToCopyCurrentOwnerDetailView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter);

        /// <summary>
        /// Opens the view NavigateToCopyStandardLimitsDialog stands for.
        /// </summary>
        void NavigateToCopyStandardLimitsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateToCraftMovementStartView stands for.
        /// </summary>
        void NavigateToCraftMovementStartView(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateToCraftSummaryCertificatesDialog stands for.
        /// </summary>
        void NavigateToCraftSummaryCertificatesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter);

        /// <summary>
        /// Opens the view NavigateToCraftSummaryDefectsDialog stands for.
        /// </summary>
        void NavigateToCraftSummaryDefectsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter);

        /// <summary>
        /// Opens the view NavigateToCraftSummaryInspectionDialog stands for.
        /// </summary>
        void NavigateToCraftSummaryInspectionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter);

        /// <summary>
        /// Opens the view NavigateToCraftSummaryWorkOrdersDialog stands for.
        /// </summary>
        void NavigateToCraftSummaryWorkOrdersDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter);

        /// <summary>
        /// Opens the view NavigateToCraneDetailsView stands for.
        /// </summary>
        void NavigateToCraneDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, object craneDetails);

        /// <summary>
        /// Opens the view NavigateToCrewListTabView stands for.
        /// </summary>
        void NavigateToCrewListTabView();

        /// <summary>
        /// Opens the view NavigateToDeactivateNonTradingPeriod stands for.
        /// </summary>
        void NavigateToDeactivateNonTradingPeriod(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToEditCylinderLoadPointDialog stands for.
        /// </summary>
        void NavigateToEditCylinderLoadPointDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateToEditFleetDialog stands for.
        /// </summary>
        void NavigateToEditFleetDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter);

        /// <summary>
        /// Opens the view NavigateToEditVesselManagementServicesWizard stands for.
        /// </summary>
        void NavigateToEditVesselManagementServicesWizard(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter);

        /// <summary>
        /// Opens the view NavigateToEformLinkedShowDialog stands for.
        /// </summary>
        void NavigateToEformLinkedShowDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object eformData);

        /// <summary>
        /// Opens the view NavigateToEformPrintPreviewDialogView stands for.
        /// </summary>
        void NavigateToEformPrintPreviewDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter);

        /// <summary>
        /// Opens the view NavigateToMaintainerSetup stands for.
        /// </summary>
        void NavigateToMaintainerSetup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object vesselId);

        /// <summary>
        /// Opens the view NavigateToManageDryDockView stands for.
        /// </summary>
        void NavigateToManageDryDockView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateToManageNonTradingPeriod stands for.
        /// </summary>
        void NavigateToManageNonTradingPeriod(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToManageServiceFleetDialog stands for.
        /// </summary>
        void NavigateToManageServiceFleetDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter);

        /// <summary>
        /// Opens the view NavigateToManagementHistoryDialog stands for.
        /// </summary>
        void NavigateToManagementHistoryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter);

        /// <summary>
        /// Opens the view NavigateToMapNewServiceFleetDialog stands for.
        /// </summary>
        void NavigateToMapNewServiceFleetDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter);

        /// <summary>
        /// Opens the view NavigateToMapUnassignedCraftsDialog stands for.
        /// </summary>
        void NavigateToMapUnassignedCraftsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter);

        /// <summary>
        /// Opens the view NavigateToSlopDetailsView stands for.
        /// </summary>
        void NavigateToSlopDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, object cargoTanklist);

        /// <summary>
        /// Opens the view NavigateToTankCapacitiesView stands for.
        /// </summary>
        void NavigateToTankCapacitiesView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, object cargoTanklist);

        /// <summary>
        /// Opens the view NavigateToUpdateCraftMovementDialog stands for.
        /// </summary>
        void NavigateToUpdateCraftMovementDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter);

        /// <summary>
        /// Opens the view NavigateToVesselConfigurationDialogView stands for.
        /// </summary>
        void NavigateToVesselConfigurationDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter);

        /// <summary>
        /// Opens the view NavigateToViewHistoricServices stands for.
        /// </summary>
        void NavigateToViewHistoricServices(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter);

        /// <summary>
        /// Opens the view NavigateToViewNonTradingPeriod stands for.
        /// </summary>
        void NavigateToViewNonTradingPeriod(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateVesselDetailImage stands for.
        /// </summary>
        void NavigateVesselDetailImage(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter);

        /// <summary>
        /// Opens the view NavigateVesselDetailView stands for.
        /// </summary>
        void NavigateVesselDetailView(System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateVesselManagementAddEditView stands for.
        /// </summary>
        void NavigateVesselManagementAddEditView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object vesselId, string managementId, object parentId, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateVesselManagementCompanyDetailsView stands for.
        /// </summary>
        void NavigateVesselManagementCompanyDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, string managementId);

        /// <summary>
        /// Opens the view NavigateVesselOdsSetup stands for.
        /// </summary>
        void NavigateVesselOdsSetup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateVessels stands for.
        /// </summary>
        void NavigateVessels(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view VesselNavigateAddEditBallastTank stands for.
        /// </summary>
        void VesselNavigateAddEditBallastTank(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object vesselId, object parentId);

        /// <summary>
        /// Opens the view VesselNavigateAddEditBilgeTanks stands for.
        /// </summary>
        void VesselNavigateAddEditBilgeTanks(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object vesselId, object parentId);

        /// <summary>
        /// Opens the view VesselNavigateAddEditBunkerCapacity stands for.
        /// </summary>
        void VesselNavigateAddEditBunkerCapacity(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object vesselId, object oilType, object oilTypeName, object parentId);

        /// <summary>
        /// Opens the view VesselNavigateAddEditCommunication stands for.
        /// </summary>
        void VesselNavigateAddEditCommunication(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object vesselId, object parentId, object vesselCommunicationId);

        /// <summary>
        /// Opens the view VesselNavigateAddEditFairplay stands for.
        /// </summary>
        void VesselNavigateAddEditFairplay(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object vesselId = default, System.Delegate callback = default);

        /// <summary>
        /// Opens the view VesselNavigateAddEditLubOil stands for.
        /// </summary>
        void VesselNavigateAddEditLubOil(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object vesselId, object parentId);

        /// <summary>
        /// Opens the view VesselNavigateAddEditMainGeneratorTrial stands for.
        /// </summary>
        void VesselNavigateAddEditMainGeneratorTrial(object selectedRequest, bool isViewMode = default);

        /// <summary>
        /// Opens the view VesselNavigateAddEditSewageHoldingTanks stands for.
        /// </summary>
        void VesselNavigateAddEditSewageHoldingTanks(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object vesselId, object parentId);

        /// <summary>
        /// Opens the view VesselNavigateAddEditSludgeOil stands for.
        /// </summary>
        void VesselNavigateAddEditSludgeOil(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object vesselId, object parentId);

        /// <summary>
        /// Opens the view VesselNavigateAddVessel stands for.
        /// </summary>
        void VesselNavigateAddVessel(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view VesselNavigateInvalidEngineDetails stands for.
        /// </summary>
        void VesselNavigateInvalidEngineDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object engineDetailList);

        /// <summary>
        /// Opens the view VesselNavigateItem stands for.
        /// </summary>
        void VesselNavigateItem(string vesselId, bool CloseActiveTab = default, bool isCargoTabSelected = default);

        /// <summary>
        /// Opens the view VesselNavigateStart stands for.
        /// </summary>
        void VesselNavigateStart();

        /// <summary>
        /// Opens the view VesselNavigateToAddEditPerformanceTrial stands for.
        /// </summary>
        void VesselNavigateToAddEditPerformanceTrial(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view VesselNavigationComparePerformance stands for.
        /// </summary>
        void VesselNavigationComparePerformance(object parameter);

        /// <summary>
        /// Opens the view VesselNavigationEditContractSupplier stands for.
        /// </summary>
        void VesselNavigationEditContractSupplier(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object vesselId, object contractSupplierTypeId, object vesselContractSupplierId, object parentId);

        /// <summary>
        /// Opens the view VesselNavigationListing stands for.
        /// </summary>
        void VesselNavigationListing(object coyId);

        /// <summary>
        /// Opens the view VesselNavigationListingItem stands for.
        /// </summary>
        void VesselNavigationListingItem(object vesselId);

        /// <summary>
        /// Opens the view VesselNavigationMainGeneratorMonthlyPerformance stands for.
        /// </summary>
        void VesselNavigationMainGeneratorMonthlyPerformance(object selectedRequest, bool isViewMode);

        /// <summary>
        /// Opens the view VesselNavigationMonthlyPerformance stands for.
        /// </summary>
        void VesselNavigationMonthlyPerformance(object selectedRequest, bool isViewMode);
    }
}
